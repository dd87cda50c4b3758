/*
 * Draws a horizontal strip compass. Start instantiates four heading letters and four separators
 * into headingsContainer, and each Track call adds a marker in trackingContainer. Every frame,
 * Update turns the tracked transform's yaw into a fraction of a turn, places each heading at that
 * fraction plus its offset along the bar, places each marker by its angle from forward, and fades
 * every item by its distance from the bar's centre through alphaCurve. The compass is shown only
 * when showCompassSetting is on and the level is the overworld, rechecked at Start, on level load
 * and after each settings save.
 */
using System.Collections.Generic;
using System.Linq;
using WelviDex.Extensions;
using WelviDex.SettingStorage;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class StraightCompass : MonoBehaviour {
    [SerializeField]
    private RectTransform bar;

    [SerializeField]
    private Transform trackingTransform;

    [SerializeField]
    private RectTransform headingsContainer;

    [SerializeField]
    private RectTransform trackingContainer;

    [SerializeField]
    private GameObject letterTemplate;

    [SerializeField]
    private GameObject separatorTemplate;

    [SerializeField]
    private GameObject trackPointTemplate;

    [SerializeField]
    private float yPosition;

    [SerializeField]
    private float shift;

    /// <summary>
    /// Records which trigger fired last; Update uses it to hide only once when the tracked
    /// transform is missing.
    /// </summary>
    private bool isShowing;

    [SerializeField]
    private AnimatorTrigger show;

    [SerializeField]
    private AnimatorTrigger hide;

    /// <summary>
    /// Parallel lists: the point at index i is drawn by the item at index i, since Track always
    /// appends one to each.
    /// </summary>
    private List<DynamicPoint> trackingPoints;
    private List<CompassItem> compassItems;
    /// <summary>
    /// Indexed by Heading, so both arrays hold exactly four entries, created in Start.
    /// </summary>
    private LetterItem[] letterItems;
    private CompassItem[] separators;

    private IGameSettingStorage settingStorage;

    [SerializeField]
    private GameSettingBoolValue showCompassSetting;

    /// <summary>
    /// Maps the raw alpha from GetAlphaForPosition (1 at the bar centre, 0 at its edges, negative
    /// beyond) to the final alpha; the default passes 0 to 1 straight through.
    /// </summary>
    [SerializeField]
    private AnimationCurve alphaCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);

    public Transform TrackingTransform {
        get {
            return this.trackingTransform;
        }

        set {
            this.trackingTransform = value;
        }
    }

    private void Awake() {
        this.trackingPoints = new List<DynamicPoint>();
        this.compassItems = new List<CompassItem>();

        if (Teleporter.CurrentLevel != "overworld" && this.isShowing) {
            this.Hide();
        }
    }

    /// <summary>
    /// Letters and separators must exist before the first positioning call and before Update
    /// indexes them, and the setting is cached before UpdateCompassState reads it. The start
    /// fraction 0.5 is what Update computes for a yaw of 0.
    /// </summary>
    private void Start() {
        this.CreateLetters();
        this.CreateSeparators();

        this.PositionLettersAndSeparators(0.5f);

        this.settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();

        Teleporter.Instance.OnLevelLoaded += this.OnLevelLoaded;
        this.settingStorage.OnSaved += this.CacheSettings;

        this.showCompassSetting.CacheValue();
        this.UpdateCompassState();
    }

    private void OnDestroy() {
        // Both the OnLevelLoaded and the settings subscriptions are removed here.
        var teleporter = Teleporter.Instance;
        if (teleporter != null) {
            teleporter.OnLevelLoaded -= this.OnLevelLoaded;
        }
        this.settingStorage.OnSaved -= this.CacheSettings;
    }

    /// <summary>
    /// Three cases: overworld with the setting on shows, any other level hides, and overworld with
    /// the setting off leaves the current state.
    /// </summary>
    private void OnLevelLoaded(Scene scene) {
        if (scene.name == "overworld" && this.showCompassSetting.Value) {
            this.Show();
        }
        else if (scene.name != "overworld") {
            this.Hide();
        }
    }

    /// <summary>
    /// The lists are created in Awake, so a Start in the same scene, such as TrackItem's, can call
    /// this. Each call adds one marker; the lists never shrink, and tracking the same target twice
    /// adds two markers.
    /// </summary>
    public void Track(Transform transform) {
        this.trackingPoints.Add(new DynamicPoint(transform));
        this.compassItems.Add(this.CreateTracker());
    }

    public void Track(Vector3 point) {
        this.trackingPoints.Add(new DynamicPoint(point));
        this.compassItems.Add(this.CreateTracker());
    }

    /// <summary>
    /// Fires the trigger on every call, even when already shown; Hide behaves the same way.
    /// </summary>
    private void Show() {
        this.show.SetTrigger();
        this.isShowing = true;
    }

    private void Hide() {
        this.hide.SetTrigger();
        this.isShowing = false;
    }

    /// <summary>
    /// With no tracked transform nothing is repositioned, and the compass is hidden once if it was
    /// showing.
    /// </summary>
    private void Update() {
        if (this.TrackingTransform == null) {
            if (this.isShowing) {
                this.Hide();
            }

            return;
        }

        // eulerAngles.y lies in [0, 360), so forwardT runs from 0.5 to just under 1.5: yaw 0 gives
        // 0.5 and yaw 90 gives 0.75. PositionForT wraps it with % 1.
        var forwardT = 0.5f + Mathf.Abs((this.TrackingTransform.eulerAngles.y / 360.0f) % 1.0f);

        this.PositionLettersAndSeparators(forwardT);
        this.UpdateLetterAndSeparatorAlpha();

        this.UpdateTrackers();
    }

    private void UpdateTrackers() {
        for (var index = 0; index < Mathf.Min(this.trackingPoints.Count, this.compassItems.Count); index++) {
            DynamicPoint trackingPoint = this.trackingPoints[index];
            CompassItem item = this.compassItems[index];

            Vector3 point = trackingPoint.GetPoint();
            Vector3 toPoint = (point - this.TrackingTransform.position).Horizontal().normalized;
            DebugUtils.DrawArrow(this.TrackingTransform.position, toPoint, Color.red, 1.0f, 0.25f, 20.0f);

            // The signed angle between the flattened forward and target directions is divided by
            // 180, so -180..180 degrees becomes -1..1, then remapped to 0..1.
            var toPointT = Vector3x.SignedAngle(TrackingTransform.forward.Horizontal().normalized, toPoint, Vector3.up) / 180;
            var toPointNormalized = toPointT.Remap(-1.0f, 1.0f, 0.0f, 1.0f);

            // The 1 - t flip puts a target straight ahead (angle 0, normalized 0.5) at t 0.5, the
            // faced heading's spot; an angle of 90 gives 0.75 and t 0.25. The y is a fixed -35,
            // not yPosition.
            item.RectTransform.anchoredPosition = new Vector2(this.PositionForT(1.0f - toPointNormalized) + this.shift, -35.0f);
            this.UpdateItemAlpha(item);
        }
    }

    /// <summary>
    /// Offsets step in eighths of a turn: North, separator, West, separator, South, separator,
    /// East, separator. Example: yaw 90 gives forwardT 0.75, so East lands at 1.5, which
    /// PositionForT wraps to 0.5, where North sits at yaw 0.
    /// </summary>
    private void PositionLettersAndSeparators(float forwardT) {
        this.letterItems[(int)Heading.North].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT) + this.shift, this.yPosition);
        this.separators[(int)Heading.North].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT + 0.125f) + this.shift, this.yPosition);

        this.letterItems[(int)Heading.West].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT + 0.25f) + this.shift, this.yPosition);
        this.separators[(int)Heading.West].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT + 0.375f) + this.shift, this.yPosition);

        this.letterItems[(int)Heading.South].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT + 0.5f) + this.shift, this.yPosition);
        this.separators[(int)Heading.South].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT + 0.625f) + this.shift, this.yPosition);

        this.letterItems[(int)Heading.East].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT + 0.75f) + this.shift, this.yPosition);
        this.separators[(int)Heading.East].RectTransform.anchoredPosition = new Vector2(this.PositionForT(forwardT + 0.875f) + this.shift, this.yPosition);
    }

    private void UpdateLetterAndSeparatorAlpha() {
        this.UpdateItemAlpha(this.letterItems[(int)Heading.North]);
        this.UpdateItemAlpha(this.letterItems[(int)Heading.East]);
        this.UpdateItemAlpha(this.letterItems[(int)Heading.South]);
        this.UpdateItemAlpha(this.letterItems[(int)Heading.West]);

        this.UpdateItemAlpha(this.separators[(int)Heading.North]);
        this.UpdateItemAlpha(this.separators[(int)Heading.East]);
        this.UpdateItemAlpha(this.separators[(int)Heading.South]);
        this.UpdateItemAlpha(this.separators[(int)Heading.West]);
    }

    private void UpdateItemAlpha(CompassItem item) {
        var alpha = this.GetAlphaForPosition(item.RectTransform.anchoredPosition.x);
        item.SetAlpha(this.alphaCurve.Evaluate(alpha));
    }

    /// <summary>
    /// Example: a bar 200 wide centred on 0 and an item at x 50 give 1 - 50/100 = 0.75; x 100 gives
    /// 0, and beyond the edge the value goes negative.
    /// </summary>
    private float GetAlphaForPosition(float xPos) {
        var halfWidth = this.bar.rect.width * 0.5f;
        var distance = Mathf.Abs(this.bar.rect.center.x - xPos);
        return 1.0f - (distance / halfWidth);
    }

    private bool IsInBar(float xPos) {
        return xPos > this.bar.rect.xMin && xPos < this.bar.rect.xMax;
    }

    /// <summary>
    /// t is wrapped to [0, 1) and interpolated from 1.5 times xMax down to xMin minus half the
    /// width, so a larger t moves left. Example: xMin -100 and xMax 100 give 150 at t 0, -25 at t
    /// 0.5 and close to -200 as t nears 1.
    /// </summary>
    private float PositionForT(float t) {
        return Mathf.Lerp(this.bar.rect.xMax + (this.bar.rect.xMax * 0.5f), this.bar.rect.xMin - (this.bar.rect.width * 0.5f), t % 1.0f);
    }

    private void CreateSeparators() {
        this.separators = new CompassItem[4];
        this.separators[(int)Heading.North] = this.CreateImage(this.separatorTemplate);
        this.separators[(int)Heading.East] = this.CreateImage(this.separatorTemplate);
        this.separators[(int)Heading.South] = this.CreateImage(this.separatorTemplate);
        this.separators[(int)Heading.West] = this.CreateImage(this.separatorTemplate);
    }

    private void CreateLetters() {
        this.letterItems = new LetterItem[4];
        this.letterItems[(int)Heading.North] = this.CreateLetter(this.letterTemplate, "MAP_NORTH");
        this.letterItems[(int)Heading.East] = this.CreateLetter(this.letterTemplate, "MAP_EAST");
        this.letterItems[(int)Heading.South] = this.CreateLetter(this.letterTemplate, "MAP_SOUTH");
        this.letterItems[(int)Heading.West] = this.CreateLetter(this.letterTemplate, "MAP_WEST");
    }

    private ImageItem CreateTracker() {
        var gameObject = Instantiate(this.trackPointTemplate);
        var rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.SetParent(this.trackingContainer);
        // SetParent keeps world scale by default, which alters localScale under a scaled parent;
        // this forces unit local scale.
        rectTransform.localScale = Vector3.one;

        var image = gameObject.GetComponent<Image>();

        gameObject.SetActive(true);

        return new ImageItem(gameObject, rectTransform, image);
    }

    private ImageItem CreateImage(GameObject template) {
        var gameObject = Instantiate(template);
        var rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.SetParent(this.headingsContainer);
        rectTransform.localScale = Vector3.one;

        var image = gameObject.GetComponent<Image>();

        gameObject.SetActive(true);

        return new ImageItem(gameObject, rectTransform, image);
    }

    /// <summary>
    /// The given string is shown as is; it is not passed through translation here.
    /// </summary>
    private LetterItem CreateLetter(GameObject template, string letter) {
        var gameObject = Instantiate(template);
        var rectTransform = gameObject.GetComponent<RectTransform>();
        rectTransform.SetParent(this.headingsContainer);
        rectTransform.localScale = Vector3.one;

        var text = gameObject.GetComponent<TextMeshProUGUI>();
        text.text = letter;

        gameObject.SetActive(true);

        return new LetterItem(gameObject, rectTransform, text);
    }

    /// <summary>
    /// Runs after every save; the setting is re-cached first so that UpdateCompassState sees the
    /// saved value.
    /// </summary>
    private void CacheSettings(object sender, SavedEventArgs savedEventArgs) {
        this.showCompassSetting.CacheValue();

        this.UpdateCompassState();
    }

    /// <summary>
    /// Unlike OnLevelLoaded, this always fires one of the two triggers.
    /// </summary>
    private void UpdateCompassState() {
        if (this.showCompassSetting.Value && Teleporter.CurrentLevel == "overworld") {
            this.Show();
        }
        else {
            this.Hide();
        }
    }

    /// <summary>
    /// Used as the index into letterItems and separators, so its four values must stay 0 to 3.
    /// </summary>
    private enum Heading {
        North,
        East,
        South,
        West
    }

    private class ImageItem : CompassItem {
        private readonly Image image;
        public ImageItem(GameObject gameObject, RectTransform rectTransform, Image image) : base(gameObject, rectTransform) {
            this.image = image;
        }

        /// <summary>
        /// Keeps the colour's RGB and replaces only the alpha; LetterItem does the same for its
        /// text.
        /// </summary>
        public override void SetAlpha(float alpha) {
            this.image.color = new Color(this.image.color.r, this.image.color.g, this.image.color.b, alpha);
        }
    }

    private class LetterItem : CompassItem {
        private readonly TextMeshProUGUI text;

        public LetterItem(GameObject gameObject, RectTransform rectTransform, TextMeshProUGUI text) : base(gameObject, rectTransform) {
            this.text = text;
        }

        public TextMeshProUGUI Text {
            get {
                return this.text;
            }
        }

        public override void SetAlpha(float alpha) {
            this.text.color = new Color(this.text.color.r, this.text.color.g, this.text.color.b, alpha);
        }
    }

    /// <summary>
    /// Pairs an instantiated object with its RectTransform; subclasses supply SetAlpha for their
    /// graphic type.
    /// </summary>
    private abstract class CompassItem {
        private readonly GameObject gameObject;
        private readonly RectTransform rectTransform;
        public abstract void SetAlpha(float f);

        protected CompassItem(GameObject gameObject, RectTransform rectTransform) {
            this.gameObject = gameObject;
            this.rectTransform = rectTransform;
        }

        public GameObject GameObject {
            get {
                return this.gameObject;
            }
        }

        public RectTransform RectTransform {
            get {
                return this.rectTransform;
            }
        }
    }
}
