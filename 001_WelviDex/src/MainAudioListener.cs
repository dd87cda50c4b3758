/*
 * Keeps the singleton audio listener at the camera's position and rotation. It copies them in
 * Start and every LateUpdate, so what is heard follows where the camera ends up.
 */
using UnityEngine;

[RequireComponent(typeof(AudioListener))]
[Prefab("_MainAudioListener")]
public class MainAudioListener : Singleton<MainAudioListener>
{
    Transform cachedTransform;

    public AudioListener Listener { get; private set; }
    public Transform CachedTransform { get { return cachedTransform; } }

    protected override void Awake()
    {
        base.Awake();
        cachedTransform = transform;
        Listener = GetComponent<AudioListener>();
    }

    void Start()
    {
        UpdateTransform();
    }

    /// <summary>
    /// LateUpdate runs after every Update of the frame, so camera moves made in Update are already
    /// applied.
    /// </summary>
    void LateUpdate()
    {
        UpdateTransform();
    }

    void UpdateTransform()
    {
        transform.position = CameraController.Instance.CachedTransform.position;
        transform.rotation = CameraController.Instance.CachedTransform.rotation;
    }
}
