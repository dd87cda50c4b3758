/*
 * Animates a pooled wind trail. Revive picks a random lifetime, records the start time and builds
 * three random rotation curves, one keyframe per whole second. On each unpaused frame the trail
 * moves forward by the config speed and takes its rotation from the curves. Once the lifetime has
 * passed it switches to dying, and it returns to the object pool after the trail renderer's own
 * time has elapsed, so the tail fades out first.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class WindTrail : MonoBehaviour {

    private TrailRenderer trailRenderer;

    private float lifeTime;
    private float startedLivingTime;
    private float startedDyingTime;
    private bool isDying = false;

    public void Awake() {
        // A new struct has every field at zero, so speed, lifetime and angle ranges stay zero
        // until a caller assigns a config and calls Revive again.
        this.WindTrailConfig = new WindTrailConfig();

        trailRenderer = GetComponent<TrailRenderer>();

        Revive();
    }

    void Update() {
        // A timeScale of zero freezes the trail. This matters because Live moves a fixed distance
        // per frame rather than per second of delta time.
        if (Time.timeScale == 0) {
            return;
        }

        if(!isDying) {
            Live();
        } else {
            Die();
        }
    }

    private AnimationCurve xLifeTimeCurve = new AnimationCurve();
    private AnimationCurve yLifeTimeCurve = new AnimationCurve();
    private AnimationCurve zLifeTimeCurve = new AnimationCurve();
    public WindTrailConfig WindTrailConfig { get; set; }

    public bool ShouldDie
    {
        get
        {
            return Time.time > (this.startedLivingTime + lifeTime);
        }
    }

    public void Live() {
        transform.position += transform.forward * this.WindTrailConfig.Speed;
        UpdateRotation();

        if (ShouldDie) {
            Kill();
        }
    }

    private void UpdateRotation() {
        float currentlyAlive = Time.time - startedLivingTime;
        float x = xLifeTimeCurve.Evaluate(currentlyAlive);
        float y = yLifeTimeCurve.Evaluate(currentlyAlive);
        float z = zLifeTimeCurve.Evaluate(currentlyAlive);

        Vector3 euler = new Vector3(x, y, z);
        transform.rotation = Quaternion.Euler(euler);
    }

    public void Die() {
        // Waiting trailRenderer.time after Kill lets the existing trail points expire before the
        // object is pooled.
        if (Time.time > (startedDyingTime + trailRenderer.time)) {
            Singleton<ObjectPool>.Instance.PoolObject(gameObject);
        }
    }

    public void Revive() {
        this.lifeTime = Random.Range(this.WindTrailConfig.LifeTimeMin, this.WindTrailConfig.LifeTimeMax);
        startedLivingTime = Time.time;
        isDying = false;
        GenerateCurve();
        UpdateRotation();
    }

    private void GenerateCurve() {
        float initialX = transform.rotation.eulerAngles.x;
        float initialY = transform.rotation.eulerAngles.y;
        float initialZ = transform.rotation.eulerAngles.z;
        // A lifetime of 2.3 seconds gives 3 keys, at times 0, 1 and 2. Each key is the initial
        // Euler angle plus a random offset from the axis range.
        int lifeTimeAsInt = Mathf.CeilToInt(lifeTime);

        //add key frame for the x direction
        Keyframe[] keyFrames = new Keyframe[lifeTimeAsInt];
        for (int i = 0; i < keyFrames.Length; i++) {
            float rnd = Random.Range(this.WindTrailConfig.XRangeMin, this.WindTrailConfig.XRangeMax);
            float val = initialX + rnd;
            keyFrames[i] = new Keyframe(i, val, 1.0f, 1.0f);
        }
        xLifeTimeCurve.keys = keyFrames;

        //add key frame for the y direction
        keyFrames = new Keyframe[lifeTimeAsInt];
        for (int i = 0; i < keyFrames.Length; i++) {
            float rnd = Random.Range(this.WindTrailConfig.YRangeMin, this.WindTrailConfig.YRangeMax);
            float val = initialY + rnd;
            keyFrames[i] = new Keyframe(i, val, 1.0f, 1.0f);
        }
        yLifeTimeCurve.keys = keyFrames;

        //add key frame for the z direction
        keyFrames = new Keyframe[lifeTimeAsInt];
        for (int i = 0; i < keyFrames.Length; i++) {
            float rnd = Random.Range(this.WindTrailConfig.ZRangeMin, this.WindTrailConfig.ZRangeMax);
            float val = initialZ + rnd;
            keyFrames[i] = new Keyframe(i, val, 1.0f, 1.0f);
        }
        zLifeTimeCurve.keys = keyFrames;
    }

    public void Kill() {
        this.startedDyingTime = Time.time;
        isDying = true;
    }
}
