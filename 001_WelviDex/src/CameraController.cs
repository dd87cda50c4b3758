/*
 * Drives the main camera each frame: the camera sits at local zero under a persistent "Dolly"
 * object, Position and Rotation move that dolly, and a Screenshaker works on the camera's own
 * transform beneath it. LateUpdate smooths rotation input, runs a Grounded/Bird/Snap state machine
 * when in Automatic mode, updates the shake and records per-frame velocity. Placement goes through
 * two CameraAnchor objects: Anchor is the pivot and RelAnchor is its child holding the offset.
 * Awake builds the anchors, parenting and action set, Start builds the states and subscribes to
 * settings saves, and Cinema sequences switch the controller and camera off and back on.
 */
using System;
using System.Collections;
using WelviDex.Extensions;
using WelviDex.Results;
using WelviDex.SettingStorage;
using UnityEngine;
using UnityEngine.PostProcessing;
using WellFired;

    [Prefab("_Main Camera", true)]
    public class CameraController : Singleton<CameraController>
    {
        public enum Mode
        {
            Automatic,
            Manual
        }

        public const string STATE_GROUNDED = "Grounded";
        public const string STATE_BIRD = "Bird";
        public const string STATE_SNAP = "Snap";
        /// <summary>
        /// Source of the pivot: UpdateAnchorPosition copies its GetPoint() into Anchor, and
        /// InstantSnapBehind copies its Transform's rotation.
        /// </summary>
        [SerializeField] private DynamicPoint lookAtTarget;
        [SerializeField] [ReadOnly] private bool takesInput = true;
        [SerializeField] [ReadOnly] private Mode currentMode;
        [SerializeField] [ReadOnly] private float zTilt;
        [SerializeField] private CameraOffset offset;
        [SerializeField] private InputSettings inputSettings;

        [SerializeField] private GeometryAvoidanceSettings avoidanceSettings;
        [SerializeField] private GroundSettings groundSettings;
        [SerializeField] private AirSettings airSettings;
        /// <summary>
        /// Maps the ping-pong progress of a transition (0 up to 1 and back) to swooshSource volume;
        /// the default linear curve makes volume equal that progress.
        /// </summary>
        [SerializeField] private AnimationCurve swooshCurve = AnimationCurve.Linear(0, 0, 1, 1);
        [SerializeField] private AudioSource swooshSource;
        private Camera camera;

        private Transform cachedTransform;
        private Vector3 velocity;
        private GameObject dolly;
        private Screenshaker screenShaker;
        private IGameSettingStorage settingStorage;

        private State<CameraController> rootState;
        private StateVisitor<CameraController> stateVisitor;

        private Vector3 cameraShakeStartPos;
        private Vector3 lastPosition;
        private Quaternion lastRotation;
        private Coroutine offsetFadeCoroutine;
        private Vector2 input;
        private Vector2 mouseInput;
        private RaycastHit[] avoidanceResults = new RaycastHit[1];
        /// <summary>
        /// Reused by every AvoidGeometry call and filled in the same corner order (upper left,
        /// upper right, lower left, lower right), so index i of the near array pairs with index i
        /// of the far array.
        /// </summary>
        private Vector3[] frustumNearCorners = new Vector3[4];
        private Vector3[] frustumFarCorners = new Vector3[4];

        public enum BirdCameraState
        {
            None,
            Follow,
            FreeLook
        }

        /// <summary>
        /// Created on first access and kept across scene loads with DontDestroyOnLoad; OnDestroy
        /// destroys it, and a later access would create a new one.
        /// </summary>
        public GameObject Dolly
        {
            get
            {
                if (dolly == null)
                {
                    dolly = new GameObject("Dolly");
                    DontDestroyOnLoad(dolly);
                }
                return dolly;
            }
        }

        /// <summary>
        /// The event is copied to a local first so the null check and the call see the same
        /// delegate.
        /// </summary>
        public virtual void RaiseOnBirdCameraStateChanged(CameraController.BirdCameraState obj)
        {
            Action<BirdCameraState> handler = OnBirdCameraStateChanged;
            if (handler != null) handler(obj);
        }

        /// <summary>
        /// Reads and writes go to the dolly, not the camera transform; a value for which
        /// Vector3x.IsNan returns true is ignored and the dolly stays where it was.
        /// </summary>
        public Vector3 Position
        {
            get { return Dolly.transform.position; }
            set
            {
                if (Vector3x.IsNan(value)) return;
                Dolly.transform.position = value;
            }
        }

        public Vector3 Velocity
        {
            get { return velocity; }
        }

        public Quaternion Rotation
        {
            get { return Dolly.transform.rotation; }
            set { Dolly.transform.rotation = value; }
        }

        public GroundSettings GroundSettings
        {
            get { return groundSettings; }
        }

        public AirSettings AirSettings
        {
            get { return airSettings; }
        }

        /// <summary>
        /// Fetched from this GameObject on first use and cached in the camera field.
        /// </summary>
        public Camera Camera
        {
            get
            {
                if (camera == null)
                    camera = GetComponent<Camera>();
                return camera;
            }
        }

        public DynamicPoint LookAtTarget
        {
            get { return lookAtTarget; }
        }

        public Vector3 Offset
        {
            get { return offset.TotalOffset; }
        }

        /// <summary>
        /// Writes straight through to CameraOffset.Length; FadeOffset sets it once per frame while
        /// a fade runs.
        /// </summary>
        public float OffsetLength
        {
            get { return offset.Length; }
            set { offset.Length = value; }
        }

        public CameraActionSet ActionSet { get; private set; }
        public CameraAnchor Anchor { get; private set; }
        public CameraAnchor RelAnchor { get; private set; }


        #region Core Events

        public event Action<Vector3, Quaternion> OnSetPosition;

        protected virtual void RaiseOnSetPosition(Vector3 position, Quaternion rotation)
        {
            var handler = OnSetPosition;
            if (handler != null) handler(position, rotation);
        }

        public event Action<CameraController.BirdCameraState> OnBirdCameraStateChanged;

        public Ability<Vector3> Freelook { get; set; }

        public bool TakesInput
        {
            get { return takesInput; }
            set { takesInput = value; }
        }

        public Quaternion LastRotation
        {
            get { return lastRotation; }
            set { lastRotation = value; }
        }

        public Mode CurrentMode
        {
            get { return currentMode; }
            set { currentMode = value; }
        }

        public float ZTilt
        {
            get { return zTilt; }
            set { zTilt = value; }
        }

        public Transform CachedTransform
        {
            get { return cachedTransform; }
        }

        #endregion

        #region Unity Events

        protected override void Awake()
        {
            base.Awake();

            cachedTransform = transform;
            Freelook = Ability<Vector3>.Default;
            Camera.depthTextureMode = DepthTextureMode.Depth;
            Anchor = new CameraAnchor();
            // RelAnchor is parented to Anchor with the current offset, so moving or rotating
            // Anchor carries the offset point with it.
            RelAnchor = new CameraAnchor {Position = Offset, Parent = Anchor};


            // The shaker gets the camera's own transform, so shake is applied on top of the
            // dolly's placement.
            screenShaker = new Screenshaker(cachedTransform);

            // Parenting at local zero with identity rotation makes the camera's world pose equal
            // the dolly's, which is why Position and Rotation can act on the dolly alone.
            cachedTransform.parent = Dolly.transform;
            cachedTransform.localPosition = Vector3.zero;
            cachedTransform.localRotation = Quaternion.identity;

            ActionSet = ActionSets.GetSet<CameraActionSet>();

            // Removed again in OnDestroy; together these switch the controller off while a
            // sequencer plays.
            Cinema.OnCinemaStarted += OnCinemaStarted;
            Cinema.OnCinemaStopped += OnCinemaStopped;
        }

        private void Start()
        {
            // States are built first so that IsInState and SetState, which rely on stateVisitor,
            // work once Start has run.
            SetupStates();

            settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
            // CacheSettings runs again after every save, and once directly below with null
            // arguments so values are cached before the first save.
            settingStorage.OnSaved += CacheSettings;

            SetFarClipDistance(1500);
            CacheSettings(null, null);
        }

        protected override void OnDestroy()
        {
            Cinema.OnCinemaStarted -= OnCinemaStarted;
            Cinema.OnCinemaStopped -= OnCinemaStopped;
            settingStorage.OnSaved -= CacheSettings;
            Destroy(Dolly);
            base.OnDestroy();
        }

        /// <summary>
        /// Three child states under a root: Grounded can switch to Snap on the Reset action or to
        /// Bird when the player is in "Bird" or "Freefalling", and Bird returns to Grounded when
        /// the player is "Landing" or "Grounded". No transition out of Snap is declared here.
        /// </summary>
        private void SetupStates()
        {
            rootState = new State<CameraController>("Root", this);
            var grounded = rootState.AddChild(STATE_GROUNDED).Template(new CGroundedState<CameraController>(this));
            var bird = rootState.AddChild(STATE_BIRD).Template(new CBirdState<CameraController>(this));
            var snap = rootState.AddChild(STATE_SNAP).Template(new CSnapState<CameraController>(this));

            grounded.To(snap).When(() => { return ActionSet.Reset.WasPressed; });
            grounded.To(bird).When(() => {return Player.Instance.IsInState(STATE_BIRD) || Player.Instance.IsInState("Freefalling");});

            bird.To(grounded).When(() =>
            {
                return Player.Instance.IsInState("Landing") ||
                        Player.Instance.IsInState(STATE_GROUNDED);
            });

            // The visitor is built over the root with the grounded state passed in; LateUpdate
            // advances it only in Automatic mode.
            stateVisitor = new StateVisitor<CameraController>(rootState, grounded);

        }

        /// <summary>
        /// Counterpart of OnCinemaStarted; it uses the camera field directly rather than the Camera
        /// property.
        /// </summary>
        private void OnCinemaStopped(USSequencer usSequencer)
        {
            enabled = true;
            camera.enabled = true;
        }

        private void OnCinemaStarted(USSequencer usSequencer)
        {
            enabled = false;
            camera.enabled = false;
        }

        private void LateUpdate()
        {
            // Input is read before the state update so the states see this frame's smoothed
            // values.
            RecordInput();
            // Sampled before the states move the camera, so the velocity below compares positions
            // taken at the same point in successive frames.
            var originalPos = cachedTransform.position;

            if (CurrentMode == Mode.Automatic)
                stateVisitor.Update();

            screenShaker.Update();

            // Velocity is this frame's start position minus the last frame's start position, not a
            // per-second rate.
            velocity = originalPos - lastPosition;
            LastRotation = Anchor.Rotation;
            lastPosition = originalPos;
        }

        #endregion

        #region Input

        /// <summary>
        /// By default stick Y is negated and X is kept; InvertY keeps raw Y and InvertX negates X.
        /// Stick values are clamped to [-1, 1] and smoothed through the hValue and vValue kept in
        /// inputSettings, while mouse values are neither clamped nor smoothed.
        /// </summary>
        private void RecordInput()
        {
            input = new Vector2(inputSettings.InvertX.Value ? ActionSet.Rotation.X * -1.0f : ActionSet.Rotation.X,
                inputSettings.InvertY.Value ? ActionSet.Rotation.Y :ActionSet.Rotation.Y * -1.0f);


            input.x = SmoothedInput(Mathf.Clamp(input.x, -1,1), ref inputSettings.hValue, inputSettings.horizontalSensitivity);
            // Vertical uses a much smaller dead zone (0.0001) than the default 0.05 used for
            // horizontal.
            input.y = SmoothedInput(Mathf.Clamp(input.y, -1,1), ref inputSettings.vValue, inputSettings.verticalSensitivity, 0.0001f);
            mouseInput = new Vector2(inputSettings.InvertX.Value ? ActionSet.MouseRotation.X * -1.0f : ActionSet.MouseRotation.X,
                inputSettings.InvertY.Value ? ActionSet.MouseRotation.Y : ActionSet.MouseRotation.Y * -1.0f);
        }

        /// <summary>
        /// Moves the stored value toward target by sensitivity times the global delta time. With
        /// sensitivity 3 and delta 0.02 the step is 0.06, so going from 0 to 1 takes about 17
        /// frames. Below the threshold the result reads 0, but the stored value keeps moving.
        /// </summary>
        private float SmoothedInput(float target, ref float value, float sensitivity, float threshold = 0.05f)
        {
            value = Mathf.MoveTowards(value, target, sensitivity * TimeManager.GlobalDeltaTime);
            return Mathf.Abs(value) < threshold ? 0.0f : value;
        }


        /// <summary>
        /// Returns zero when input is disabled or both vectors are zero. Otherwise x holds pitch
        /// (controller vertical through its curve plus mouse Y times MouseVertical) and y holds
        /// yaw, both scaled by RotationSpeed; z is always 0.
        /// </summary>
        public Vector3 GetInputAsEuler()
        {
            if (!TakesInput || ((input == Vector2.zero) && (mouseInput == Vector2.zero))) return Vector3.zero;

            float vertical = inputSettings.ControllerVertical.Evaluate(input.y);
            float horizontal = inputSettings.ControllerHorizontal.Evaluate(input.x);
            float mouseVertical = mouseInput.y * inputSettings.MouseVertical;
            float mouseHorizontal = mouseInput.x * inputSettings.MouseHorizontal;

            var dest = new Vector3(vertical + mouseVertical,
                               horizontal + mouseHorizontal, 0.0f)
                   * inputSettings.RotationSpeed;

            return dest;
        }

        #endregion

        /// <summary>
        /// Does nothing when the target has no Transform; otherwise the pivot takes the target's
        /// rotation at once.
        /// </summary>
        public void InstantSnapBehind()
        {
            if (LookAtTarget.Transform == null)
                return;
            Anchor.Rotation = LookAtTarget.Transform.rotation;
        }

        /// <summary>
        /// Places the pivot, refreshes the offset child from the current Offset, moves the dolly to
        /// the child's position, faces the pivot, then raises OnSetPosition with the pivot's
        /// current rotation.
        /// </summary>
        public void SetPosition(Vector3 position)
        {
            Anchor.Position = position;
            RelAnchor.LocalPosition = Offset;

            Position = RelAnchor.Position;
            LookAt(Anchor.Position);

            RaiseOnSetPosition(position, Anchor.Rotation);
        }

        /// <summary>
        /// Same as the single-argument overload, but it also sets the pivot's rotation and
        /// LastRotation to the given rotation before moving.
        /// </summary>
        public void SetPosition(Vector3 position, Quaternion rotation)
        {
            Anchor.Position = position;
            Anchor.Rotation = rotation;
            RelAnchor.LocalPosition = Offset;
            LastRotation = rotation;

            Position = RelAnchor.Position;
            LookAt(Anchor.Position);

            RaiseOnSetPosition(position, rotation);
        }

        /// <summary>
        /// Clears only this frame's vectors; the smoothed hValue and vValue in inputSettings
        /// remain, so the next RecordInput continues smoothing from them.
        /// </summary>
        public void ResetInput()
        {
            input = Vector2.zero;
            mouseInput = Vector2.zero;
        }

        public void UpdateAnchorPosition()
        {
            // Move pivot
            var lookAt = LookAtTarget.GetPoint();
            Anchor.Position = lookAt;
        }


        #region Grounded Rotation Logic

        /// <summary>
        /// Points the dolly at the anchor but keeps the dolly's current roll (its Z Euler angle).
        /// </summary>
        public void LookAt(CameraAnchor t)
        {
            Vector3 dest = (t.Position - Position).normalized;
            var derp = Quaternion.LookRotation(dest) * Quaternion.Euler(Vector3.forward * Rotation.eulerAngles.z);
            Rotation = derp;
        }

        public void LookAt(Vector3 lookAt)
        {
            Rotation = Quaternion.LookRotation(lookAt - Position);
        }

        public void LookAt(Vector3 lookAt, Vector3 upwards)
        {
            Rotation = Quaternion.LookRotation(lookAt - Position, upwards);
        }

        #endregion

        #region Geometry Avoidance

        /// <summary>
        /// The first argument is used as the start point of the sweep, and the inspector's minimum
        /// distance is applied.
        /// </summary>
        public Vector3 AvoidGeometry(Vector3 lookAt, Vector3 toPos)
        {
            return AvoidGeometry(lookAt, toPos, avoidanceSettings.MinimumDistance);
        }

        /// <summary>
        /// Builds the near-plane rectangle at both points and line-casts from each corner to its
        /// matching corner. Both rectangles use the same camera-oriented offsets, so every corner
        /// segment is parallel to fromPos→toPos and just as long. The smallest hit fraction decides
        /// the result; with no hit, toPlanes.Middle is returned.
        /// </summary>
        private Vector3 AvoidGeometry(Vector3 fromPos, Vector3 toPos, float minDistance)
        {
            var fromPlanes = CameraClipPlanePoints(Camera, Camera.nearClipPlane, fromPos);
            var toPlanes = CameraClipPlanePoints(Camera, Camera.nearClipPlane, toPos);
            frustumNearCorners[0] = fromPlanes.UpperLeft;
            frustumNearCorners[1] = fromPlanes.UpperRight;
            frustumNearCorners[2] = fromPlanes.LowerLeft;
            frustumNearCorners[3] = fromPlanes.LowerRight;

            frustumFarCorners[0] = toPlanes.UpperLeft;
            frustumFarCorners[1] = toPlanes.UpperRight;
            frustumFarCorners[2] = toPlanes.LowerLeft;
            frustumFarCorners[3] = toPlanes.LowerRight;

            var dist = Vector3.Distance(fromPos, toPos);
            var dir = (toPos - fromPos).normalized;


            var minRatio = 1.0f;
            for (int i = 0; i < 4; i++)
            {
                var a = frustumNearCorners[i];
                var b = frustumFarCorners[i];

                Debug.DrawLine(a, b);

                var thisDir = (b - a).normalized;
                var ray = new Ray(a, thisDir);
                var ratio = 1.0f;
                RaycastHit hitInfo;
                if (Physics.Linecast(a, b, out hitInfo,
                        (int)avoidanceSettings.RaycastMask,
                        QueryTriggerInteraction.Ignore))
                {
                    // Fraction of the full distance reached before the hit, between 0 and 1
                    // because each corner segment has length dist.
                    ratio = Vector3.Distance(ray.origin, hitInfo.point) / dist;
                    Debug.DrawRay(hitInfo.point, Vector3.up * 0.1f);
                }
                Debug.DrawRay(ray.origin, ray.direction * dist, Colors.Orange);

                minRatio = Mathf.Min(ratio, minRatio);
            }

            if (minRatio < 1.0f)
            {
                // Example: dist 10 and the nearest hit 4 along a corner gives ratio 0.4, so the
                // result is 4 units from the start; with a minimum distance of 5 it is pushed out
                // to 5.
                return fromPlanes.Middle + dir * Mathf.Max(dist * minRatio, minDistance);
            }
            return toPlanes.Middle;

        }

        /// <summary>
        /// Corners of a near-plane rectangle centred on pos at the given distance along the
        /// camera's current forward. Half-height is tan(fov/2) × distance; half-width is that times
        /// the aspect. For a 60° field of view, distance 0.3 and 16:9, that is about 0.173 and
        /// 0.308.
        /// </summary>
        private ClipPlane CameraClipPlanePoints(Camera camera, float distance, Vector3 pos)
        {
            var clipPlane = new ClipPlane();
            var transform = pos;
            var halfFOV = (camera.fieldOfView / 2) * Mathf.Deg2Rad;
            var aspect = camera.aspect;
            var height = Mathf.Tan(halfFOV) * distance;
            var width = height * aspect;
            clipPlane.LowerRight = transform + camera.transform.forward * distance;
            clipPlane.LowerRight += camera.transform.right * width;
            clipPlane.LowerRight -= camera.transform.up * height;

            clipPlane.LowerLeft = transform + camera.transform.forward * distance;
            clipPlane.LowerLeft -= camera.transform.right * width;
            clipPlane.LowerLeft -= camera.transform.up * height;

            clipPlane.UpperRight = transform + camera.transform.forward * distance;
            clipPlane.UpperRight += camera.transform.right * width;
            clipPlane.UpperRight += camera.transform.up * height;

            clipPlane.UpperLeft = transform + camera.transform.forward * distance;
            clipPlane.UpperLeft -= camera.transform.right * width;
            clipPlane.UpperLeft += camera.transform.up * height;

            return clipPlane;
        }

        #endregion


        /// <summary>
        /// Returns at once if the length is unchanged and applies it instantly when overTime is 0;
        /// otherwise any running fade is stopped before a new one starts from the current length.
        /// </summary>
        public void SetOffsetLength(float length, float overTime)
        {
            if (length == OffsetLength)
                return;
            if (overTime == 0.0f)
            {
                OffsetLength = length;
                return;
            }

            if (offsetFadeCoroutine != null)
                StopCoroutine(offsetFadeCoroutine);
            offsetFadeCoroutine = StartCoroutine(FadeOffset(OffsetLength, length, overTime));
        }

        /// <summary>
        /// Progress is the elapsed Time.time divided by transitionTime, passed to Mathfx.Sinerp;
        /// the loop ends after the first frame on which progress reaches 1.
        /// </summary>
        private IEnumerator FadeOffset(float start, float end, float transitionTime)
        {
            float enterTime = Time.time;
            var percentage = 0.0f;
            while (percentage < 1.0f)
            {
                var timeSinceStart = Time.time - enterTime;
                percentage = timeSinceStart / transitionTime;
                var value = Mathfx.Sinerp(start, end, percentage);
                OffsetLength = value;
                yield return new WaitForEndOfFrame();
            }
        }

        public void Set(CameraLocation location)
        {
            Position = location.Position;
            Rotation = location.Rotation;
        }

        /// <summary>
        /// Transitions from the current dolly position; the returned handle comes from
        /// InterruptableCoroutine.Run with this component.
        /// </summary>
        public InterruptableCoroutine Set(CameraLocation location, float time)
        {
            return InterruptableCoroutine.Run(TransitionTo(Position, location.Position, location.Rotation, time), this);
        }

        /// <summary>
        /// Uses the camera's own forward, which includes any local rotation the camera has under
        /// the dolly, together with the dolly position.
        /// </summary>
        public CameraLocation ToCameraLocation()
        {
            return new CameraLocation(Position, cachedTransform.forward);
        }

        /// <summary>
        /// Position and rotation are eased with SmoothStep on elapsed time over transitionTime,
        /// once per frame until progress reaches 1. The start rotation is read when the coroutine
        /// first runs.
        /// </summary>
        public IEnumerator TransitionTo(Vector3 startPosition, Vector3 endPosition, Quaternion endRotation,
            float transitionTime)
        {
            float enterTime = Time.time;
            var timeSinceStart = Time.time - enterTime;
            var percentage = timeSinceStart / transitionTime;

            Quaternion startRotation = Rotation;
            while (percentage < 1.0f)
            {
                timeSinceStart = Time.time - enterTime;
                percentage = timeSinceStart / transitionTime;

                Position = Vector3.Lerp(startPosition, endPosition, Mathf.SmoothStep(0.0f, 1.0f, percentage));
                Rotation = Quaternion.Lerp(startRotation, endRotation, Mathf.SmoothStep(0.0f, 1.0f, percentage));

                if (swooshSource != null)
                {
                    // Example: transitionTime 2 gives duration 1, so PingPong input rises 0→1 over
                    // the first second and falls back over the second, peaking the swoosh
                    // mid-transition.
                    float duration = transitionTime * 0.5f;
                    swooshSource.volume = swooshCurve.Evaluate(Mathf.PingPong(timeSinceStart, duration) / duration);
                }

                yield return new WaitForEndOfFrame();
            }

            if (swooshSource != null)
                swooshSource.volume = 0.0f;

            // The loop can end with progress past 1, so the position is set exactly to the end
            // point here.
            Position = endPosition;
        }

        public void Screenshake(IScreenshake screenshake)
        {
            screenShaker.Start(screenshake);
        }

        /// <summary>
        /// The signature matches the OnSaved handler; Start also calls it with null arguments.
        /// </summary>
        private void CacheSettings(object sender, SavedEventArgs savedEventArgs)
        {
            inputSettings.InvertY.CacheValue();
            inputSettings.InvertX.CacheValue();
            groundSettings.HorizontalMultiplier.CacheValue();
            groundSettings.VerticalMultiplier.CacheValue();
            airSettings.HorizontalMultiplier.CacheValue();
            airSettings.VerticalMultiplier.CacheValue();
            airSettings.ZTilt.CacheValue();
        }

        /// <summary>
        /// A request for the state already active is ignored.
        /// </summary>
        public void SetState(string state)
        {
            if (stateVisitor.IsInState(state))
                return;
            stateVisitor.ChangeState(state);
        }

        /// <summary>
        /// Returns false before Start has built the state machine.
        /// </summary>
        public bool IsInState(string state)
        {
            if (stateVisitor == null)
                return false;
            return stateVisitor.IsInState(state);
        }

        /// <summary>
        /// Sets the far plane on the singleton instance's camera and passes the same distance to a
        /// TextureMappedFog on this object, if it has one.
        /// </summary>
        public void SetFarClipDistance(float distance)
        {
            Instance.Camera.farClipPlane = distance;
            var fog = GetComponent<TextureMappedFog>();
            if (fog != null)
                fog.SetFarClipDistance(distance);
        }
    }
