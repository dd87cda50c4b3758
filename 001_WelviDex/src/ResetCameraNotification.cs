/*
 * Plays a show or hide animator trigger for a hint while the camera controller is in its Bird
 * state: FreeLook shows the hint, and Follow or None hides it. isHidden starts true, and Show and
 * Hide return early when nothing would change, so each trigger fires only on a real transition.
 */
using UnityEngine;

public class ResetCameraNotification : MonoBehaviour
{
    [SerializeField]
    private AnimatorTrigger show;

    [SerializeField]
    private AnimatorTrigger hide;

    private bool isHidden;
    private CameraController controller;

    private void Awake()
    {
        isHidden = true;
    }

    private void Start()
    {        
        controller = FindObjectOfType<CameraController>();
        if (controller != null)
        {
            controller.OnBirdCameraStateChanged += OnNewCameraState;
        }
    }

    private void OnDestroy()
    {
        if (controller != null)
        {
            controller.OnBirdCameraStateChanged -= OnNewCameraState;
        }
    }

    private void OnNewCameraState(CameraController.BirdCameraState birdCameraState)
    {
        // State changes outside the Bird state are ignored and leave the hint as it is.
        if (!controller.IsInState("Bird")) return;

        if (birdCameraState == CameraController.BirdCameraState.FreeLook)
        {
            Show();
        }
        else if (birdCameraState == CameraController.BirdCameraState.Follow || birdCameraState == CameraController.BirdCameraState.None)
        {
            Hide();
        } 
    }

    private void Show()
    {
        // No change.
        if (!isHidden) return;

        show.SetTrigger();
        isHidden = false;
    }

    private void Hide()
    {
        // No change.
        if (isHidden) return;

        hide.SetTrigger();
        isHidden = true;
    }

}
