/*
 * Lowers an object by up to maxHeight below its start position as the player's horizontal distance
 * grows, dims its emission as it goes, and drives a looping moving sound. Update turns the XZ
 * distance into a 0..1 journey and writes it through the Journey property. When the value changes,
 * the property starts the sound; when it holds still, it calls StoppedMoving. Update then lerps
 * the position and the emission. Start must run first, because it caches the AudioSource, the
 * player and both end positions.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class AscendingFloor : MonoBehaviour {
    /// <summary>
    /// Uses Mathf.Approximately to detect change, so tiny float jitter counts as standing still and
    /// lets StoppedMoving fire.
    /// </summary>
    private float Journey
    {
        get
        {
            return this.journey;
        }
        set
        {
            if (!Mathf.Approximately(value, this.journey))
            {
                if (!this.isMoving)
                {
                    this.StartedMoving();
                }
                this.journey = value;
            }
            else if (this.isMoving)
            {
                this.StoppedMoving();
            }
        }
    }
    [SerializeField]
    private string stopSoundGroup;
    [SerializeField]
    private RendererMaterial material;
    [SerializeField]
    private GameObject movingSound;
    [SerializeField]
    private float emissionMultiplier = 1f;
    [SerializeField]
    private float fadeSpeed = 1f;
    public float maxHeight = 10f;
    public GameObject player;
    private AudioSource AS;
    private float soundOrigVolume;
    private float xd;
    private float zd;
    private float distance;
    private Vector3 startPos;
    private Vector3 endPos;
    private float volumeFade;
    [SerializeField]
    private float journey;
    private bool isMoving;
	private void Start()
    {
        this.AS = this.movingSound.GetComponent<AudioSource>();
        this.soundOrigVolume = this.AS.volume;
        if (this.player == null)
        {
            this.player = Player.Instance.gameObject;
        }
        this.startPos = base.transform.position;
        // endPos lies maxHeight directly below the start position, so journey 1 means fully
        // lowered.
        this.endPos = base.transform.position - new Vector3(0f, this.maxHeight, 0f);
        this.isMoving = false;
	}
	private void Update()
    {
        if (this.player == null)
        {
            return;
        }
        this.xd = base.transform.position.x - this.player.transform.position.x;
        this.zd = base.transform.position.z - this.player.transform.position.z;
        this.distance = Mathf.Sqrt(this.xd * this.xd + this.zd * this.zd);
        // Beyond 80 units Update returns early, so the object freezes wherever it was and its
        // sound is not faded.
        const float maxDistance = 80f;
        if (this.distance > maxDistance)
        {
            return;
        }
        // Worked examples: at distance 8 the value is 0.8 - 0.8 = 0, giving the start position and
        // full emission; at 13 it is 0.5; from 18 on it clamps to 1, fully lowered.
        this.Journey = Mathf.Clamp(this.distance / 10f - maxDistance / 100f, 0f, 1f);
        base.transform.position = Vector3.Lerp(this.startPos, this.endPos, this.Journey);
        Material material = this.material.GetMaterial();
        if (material != null)
        {
            material.SetEmission(Color.white * (1f - this.journey) * this.emissionMultiplier);
        }
        // volumeFade rises to 1 and the volume is multiplied by 1 - volumeFade every frame, so the
        // fade compounds. When volumeFade reaches 1 the volume becomes exactly 0 and the sound
        // object is switched off.
        if (!this.isMoving)
        {
            this.volumeFade += TimeManager.GlobalDeltaTime * this.fadeSpeed;
            this.volumeFade = Mathf.Clamp(this.volumeFade, 0f, 1f);
            this.AS.volume *= Mathf.Lerp(1f, 0f, this.volumeFade);
            if (this.AS.volume == 0f)
            {
                this.movingSound.SetActive(false);
            }
        }
    }
	private void StartedMoving()
    {
        this.volumeFade = 0f;
        this.isMoving = true;
        this.AS.volume = this.soundOrigVolume;
        this.movingSound.SetActive(true);
    }
    private void StoppedMoving()
    {
        this.isMoving = false;
        // The stop sound plays only when the object came to rest at journey 0, back at its start
        // position.
        if (this.journey == 0f && this.stopSoundGroup != null)
        {
            MasterAudio.PlaySound3DAtTransformAndForget(this.stopSoundGroup, base.gameObject.transform, 1f, null, 0f, null);
        }
    }
}
