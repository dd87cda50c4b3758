/*
 * Drives the player's water effects from downward raycasts. While the player is human, a short ray
 * detects entering, staying in and leaving water. It plays splash, wake, foam and jump particles
 * and scales them by speed and by the surface's vertex color. In every form, moving faster than 30
 * casts a longer ray; after two water hits in a row, it turns on flight spray at the surface and
 * fades in a sound. The particle systems are created once in Start and parented to the player, and
 * the player's transform event switches between the two modes.
 */
using System;
using DarkTonic.MasterAudio;
using WelviDex.Extensions;
using UnityEngine;
using Random = UnityEngine.Random;

public class WaterTrigger : MonoBehaviour {
    /// <summary>
    /// A hit must be on this layer index to count as water; the mask only decides what the ray can
    /// hit.
    /// </summary>
    private const int WATER_LAYER = 4;
    
    [SerializeField]
    private Vector3 flightParticleOffset;
    [SerializeField]
    private Vector3 randomRotationMax = new Vector3(0.0f, 360.0f, 0.0f);
    [SerializeField]
    private Vector3 randomRotationMin = new Vector3(0.0f, -360.0f, 0.0f);
    [SerializeField]
    private GameObject playerWaterParticles;
    [SerializeField]
    private GameObject playerSplashParticles;
    [SerializeField]
    private GameObject playerJumpParticles;
    [SerializeField]
    private GameObject playerFoamParticles;
    [SerializeField]
    private GameObject playerFlightParticles;
    [SerializeField]
    private AudioSource flyCloseToWaterSounds;
    [SerializeField]
    private float groundRaycastLength = 2f;
    [SerializeField]
    private float birdRaycastLength = 12f;
    /// <summary>
    /// Bit mask of layers the rays test. Only the nearest hit is checked against WATER_LAYER, so a
    /// nearer non-water surface blocks water detection.
    /// </summary>
    [SerializeField]
    private LayerMask waterMask = -5;
    public float PVLastFrame = 31;

    private Player player;
    private ParticleSystem waterparticles;
    private ParticleSystem splashparticles;
    private ParticleSystem jumpParticles;
    private ParticleSystem foamParticles;
    private ParticleSystem flightParticles;
    /// <summary>
    /// Reused buffer for RaycastNonAlloc, so at most eight hits per cast are considered.
    /// </summary>
    private RaycastHit[] results = new RaycastHit[8];
    /// <summary>
    /// Maximum emission rates read from the prefabs are the upper ends of the speed-based blends.
    /// </summary>
    private float foamparticlesMaxEmissionRate;
    private float waterparticlesMaxEmissionRate;
    [ReadOnly]
    public bool inWater;
    private Vector3 waterSurface;
    private Quaternion surfaceOrientation;
    /// <summary>
    /// Vertex color of the water mesh where the player entered; its red channel lowers foam
    /// emission.
    /// </summary>
    private Color vertexColor;
    /// <summary>
    /// Prefab start lifetime is the upper end of the speed blend; the Idle fields below are the
    /// lower ends.
    /// </summary>
    private float waterparticlesStartLifetime;
    private float waterDepth;
    private bool playerIsHuman;
    /// <summary>
    /// True when the previous flight check hit water; reset on each transform.
    /// </summary>
    public bool inWaterLastFrame;
    /// <summary>
    /// Tracks the current spray state so SetFlightParticles ignores requests for the state it
    /// already has.
    /// </summary>
    private bool enabledFlightParticles;
    /// <summary>
    /// Handle to the running volume fade, so a new fade can stop the old one.
    /// </summary>
    private Coroutine closeToWaterAudioRoutine;

    public float yoffset;
    public float rayOriginYoffset;
    public Vector3 rayOrigin;


    public float waterparticlesEmissionRateIdle;
    public float waterparticlesStartLifetimeIdle;

    /// <summary>
    /// Local offset that puts the particles at surface height: the surface's Y in the player's
    /// local space plus yoffset, with X and Z zero.
    /// </summary>
    public Vector3 RelativeParticlePosition {
        get {
            return new Vector3(0.0f, Player.Instance.CachedTransform.InverseTransformPoint(waterSurface).y + yoffset, 0.0f);
        }
    }

    /// <summary>
    /// Surface height minus feet height at the last water hit; a positive value means the feet are
    /// below the surface.
    /// </summary>
    public float WaterDepth {
        get {
            return waterDepth;
        }
    }

    void Start() {

        player = GetComponent<Player>();
        player.OnTransform += OnPlayerTransform;

        // The player is treated as human until the first transform event says otherwise.
        playerIsHuman = true;

        // Until a hit sets it, the surface defaults to this object's own position.
        waterSurface = gameObject.transform.position; 
        waterparticles = Instantiate<GameObject>(playerWaterParticles).GetComponent<ParticleSystem>();
        splashparticles = Instantiate<GameObject>(playerSplashParticles).GetComponent<ParticleSystem>();
        jumpParticles = Instantiate<GameObject>(playerJumpParticles).GetComponent<ParticleSystem>();
        foamParticles = Instantiate<GameObject>(playerFoamParticles).GetComponent<ParticleSystem>();
        flightParticles = Instantiate<GameObject>(playerFlightParticles).GetComponent<ParticleSystem>();
        
        // These maxima must be read before any blend overwrites the emission settings.
        waterparticlesStartLifetime = waterparticles.startLifetime;
        waterparticlesMaxEmissionRate = waterparticles.emission.rate.constantMax;

        foamparticlesMaxEmissionRate = foamParticles.emission.rate.constantMax;
        // Parenting to the player makes the localPosition values set in SetParticlePositions
        // relative to the player.
        waterparticles.transform.parent = player.CachedTransform;
        splashparticles.transform.parent = player.CachedTransform;
        jumpParticles.transform.parent = player.CachedTransform;
        foamParticles.transform.parent = player.CachedTransform;
        flightParticles.transform.parent = player.CachedTransform;
        waterparticles.Stop();
        foamParticles.Stop();
        jumpParticles.Stop();
        // enabledFlightParticles starts false, so this call returns at once.
        SetFlightParticles(false);
        inWater = false;
        // Volume starts at zero, so the first fade begins from silence.
        flyCloseToWaterSounds.volume = 0f;
    }

    void OnDestroy() {
        player.OnTransform -= OnPlayerTransform;
    }

    private void OnPlayerTransform(Player.TransformEventArgs args) {
        // Clearing the previous-hit flag means flight spray needs two new hits in a row in the new
        // form.
        playerIsHuman = args.State == Player.PlayerState.Human;
        inWaterLastFrame = false;
        // Becoming human turns off flight spray. Leaving human form stops every human water
        // effect, because HumanWaterFX no longer runs to stop them.
        if (playerIsHuman) {
            SetFlightParticles(false);
        } else {
            ResetHumanWaterFX();
        }
    }

    private void ResetHumanWaterFX() {
        inWater = false;
        // Idle values restore the low ends, so the next entry starts from rest settings.
        waterparticles.startLifetime = waterparticlesStartLifetimeIdle;
        waterparticles.SetEmissionRate(waterparticlesEmissionRateIdle);
        waterparticles.Stop();
        jumpParticles.Stop();
        foamParticles.Stop();
    }

    void Update() {

        if (playerIsHuman) {
            HumanWaterFX();
        }
        // Runs in every form, so a fast human also gets the flight spray check.
        HandleCloseToWaterFX();
    }

    private void HandleCloseToWaterFX() {
        float magnitude = Player.Instance.Velocity.magnitude;
        // Below speed 30 no ray is cast, and spray and sound are switched off.
        if (magnitude > 30.0f) {
            CheckForWater();
        } else {
            SetFlightParticles(false);
        }
    }

    private void CheckForWater() {

        rayOrigin = new Vector3(Player.Instance.CachedTransform.position.x, Player.Instance.CachedTransform.position.y + rayOriginYoffset, Player.Instance.CachedTransform.position.z);
        RaycastHit hit;
        bool inWaterThisFrame = this.InWaterThisFrame(out hit, this.birdRaycastLength);

        if (inWaterThisFrame) {
            // The spray moves to every water hit but only turns on when the previous check also
            // hit water, so single-frame hits are ignored.
            flightParticles.transform.position = hit.point + flightParticleOffset;
            if (inWaterLastFrame)
                SetFlightParticles(true);
        } else
            SetFlightParticles(false);
        inWaterLastFrame = inWaterThisFrame;
    }

    private void SetFlightParticles(bool enabled) {
        // Skipping repeat requests keeps the fades from restarting every frame.
        if (enabledFlightParticles == enabled) {
            return;
        }
        if (enabled) {
            // No fade starts if the volume is already 1. Any running fade is stopped first, so
            // only one coroutine changes the volume.
            if (flyCloseToWaterSounds.volume != 1f) {
                if (closeToWaterAudioRoutine != null) {
                    StopCoroutine(closeToWaterAudioRoutine);
                }
                closeToWaterAudioRoutine = StartCoroutine(flyCloseToWaterSounds.FadeAudioSourceVolume(0.0f, 1.0f, 0.3f));
            }
        } else if (flyCloseToWaterSounds.volume != 0.0f) {
            if (closeToWaterAudioRoutine != null) {
                StopCoroutine(closeToWaterAudioRoutine);
            }
            closeToWaterAudioRoutine = StartCoroutine(flyCloseToWaterSounds.FadeAudioSourceVolume(1.0f, 0.0f, 0.3f));
        }
        flightParticles.EnableEmission(enabled);
        enabledFlightParticles = enabled;
    }
    
    /// <summary>
    /// Handles three cases. Staying in water updates the surface values and blends particle
    /// lifetime and rate by speed. Leaving water stops the wake and foam and plays the jump burst.
    /// Entering water records the surface, samples the mesh vertex color and starts the wake,
    /// splash and foam.
    /// </summary>
    private void HumanWaterFX() {
        float magnitude = Player.Instance.Velocity.magnitude;
        RaycastHit hit;
        bool inWaterThisFrame = InWaterThisFrame(out hit, groundRaycastLength);
        if (inWater) {
            if (inWaterThisFrame) {
                UpdateWaterVars(hit);
                // Mathf.Lerp clamps its factor, so speeds of 1 or more give the full prefab
                // values, and 0.5 gives halfway between idle and prefab.
                waterparticles.startLifetime = Mathf.Lerp(this.waterparticlesStartLifetimeIdle, this.waterparticlesStartLifetime, magnitude);
                waterparticles.SetEmissionRate(Mathf.Lerp(this.waterparticlesEmissionRateIdle, this.waterparticlesMaxEmissionRate, magnitude));
            } else {
                inWater = false;
                waterparticles.Stop();
                jumpParticles.Play();
                foamParticles.Stop();
            }
        } else if (inWaterThisFrame) {
            inWater = true;
            UpdateWaterVars(hit);
            SetParticlePositions();
            MeshCollider meshCollider = hit.collider as MeshCollider;
            // The vertex color and entry particles need a mesh collider with a mesh; on other
            // water colliders inWater is still set but nothing plays.
            if (meshCollider != null && meshCollider.sharedMesh != null) {
                // A triangle's three vertex indices start at 3 * triangleIndex in the triangles
                // array, so triangle 5 uses entries 15, 16 and 17.
                int index0 = hit.triangleIndex * 3;
                int index1 = hit.triangleIndex * 3 + 1;
                int index2 = hit.triangleIndex * 3 + 2;
                Vector3 barycenter = hit.barycentricCoordinate;
                vertexColor = GetVertexColor(meshCollider, index0, index1, index2, barycenter);
                waterparticles.Play();
                splashparticles.Play();
                foamParticles.Play();
            }
        }
        if (foamParticles.isPlaying) 
        {
            // Foam rises with speed and falls with the red channel. Red 0.8 at speed 0.3 gives
            // (0.2 + 0.3)^2 = 0.25, a quarter of the max rate; any speed of 1 or more gives the
            // full rate.
            foamParticles.emissionRate = Mathf.Lerp(0f, this.foamparticlesMaxEmissionRate, Mathf.Clamp01(Mathf.Pow(1f - vertexColor.r + magnitude, 2f)));
        }
        // startRotation3D takes radians.
        waterparticles.startRotation3D = surfaceOrientation.eulerAngles * Mathf.Deg2Rad;
        // Positions are refreshed every human frame so the effects follow the latest surface
        // height.
        SetParticlePositions();
    }

    private void UpdateWaterVars(RaycastHit hit) {

        waterSurface = hit.point;
        
        waterDepth = hit.point.y - Player.Instance.FeetPosition.y;

        // Turns the rotation from back (-Z) onto the hit normal, then 270 degrees about X, then by
        // a random extra rotation between the min and max on each axis, picked anew on every call.
        surfaceOrientation = (Quaternion.FromToRotation(Vector3.back, hit.normal) * Quaternion.Euler(270.0f, 0.0f, 0.0f)) * Quaternion.Euler(Random.Range(randomRotationMin.x, randomRotationMax.x), Random.Range(randomRotationMin.y, randomRotationMax.y), Random.Range(randomRotationMin.z, randomRotationMax.z));
    }

    private void SetParticlePositions() {

        waterparticles.transform.localPosition = RelativeParticlePosition;
        splashparticles.transform.localPosition = RelativeParticlePosition;
        jumpParticles.transform.localPosition = RelativeParticlePosition;
        foamParticles.transform.localPosition = RelativeParticlePosition;
    }

    private bool InWaterThisFrame(out RaycastHit hit, float raycastLength) {
        // hit is set to a default so it is assigned even when nothing is struck.
        hit = new RaycastHit();

        rayOrigin = new Vector3(Player.Instance.CachedTransform.position.x, Player.Instance.CachedTransform.position.y + rayOriginYoffset, Player.Instance.CachedTransform.position.z);

        // Casts straight down from the player's position, raised by rayOriginYoffset, and ignores
        // trigger colliders.
        int length = Physics.RaycastNonAlloc(rayOrigin, -Vector3.up, results, raycastLength, waterMask, QueryTriggerInteraction.Ignore);
        bool inWater = false;
        // RaycastNonAlloc does not order its hits, so the loop picks the nearest one; that hit's
        // layer alone decides whether this counts as water.
        if (length >= 1) {
            hit = results[0];
            if (length >= 2) {
                for (int j = 1; j < length; j++) {
                    if (results[j].distance < hit.distance) {
                        hit = results[j];
                    }
                }
            }
            inWater = (hit.transform.gameObject.layer == WATER_LAYER);
        }
        return inWater;
    }
    
    private Color GetVertexColor(MeshCollider collider, int index0, int index1, int index2, Vector3 baryCenter) {
        Mesh mesh = collider.sharedMesh;
        int[] triangles = mesh.triangles;
        // Out-of-range triangle or vertex indices, as with a mesh that has no vertex colors,
        // return black instead of throwing.
        if (index0 >= triangles.Length || index1 >= triangles.Length || index2 >= triangles.Length) {
            return Color.black;
        }
        Color32[] colors = mesh.colors32;
        int vertex0 = triangles[index0];
        int vertex1 = triangles[index1];
        int vertex2 = triangles[index2];
        if (vertex0 >= colors.Length || vertex1 >= colors.Length || vertex2 >= colors.Length) {
            return Color.black;
        }
        Color a = colors[vertex0];
        Color b = colors[vertex1];
        Color c = colors[vertex2];
        // Barycentric blend of the corner colors: weights (0.5, 0.25, 0.25) give half the first
        // color plus a quarter of each of the others.
        return a * baryCenter.x + b * baryCenter.y + c * baryCenter.z;
    }
}
