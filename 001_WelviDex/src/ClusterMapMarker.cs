/*
 * Drives a map marker for one cluster region and the small icon that floats over it. Start scales
 * the marker by the map image's size over a 2048 by 2048 reference, builds a ClusterIcon when an
 * icon image is assigned, and then hides both. Discover moves the map to the marker, pauses
 * in-game play and marks the marker activated. Update compares the image alpha with its target,
 * 0.8 when activated and 0 otherwise. ClusterIcon fades its image toward the same 0.8 and moves it
 * with a decaying timer and a sine bob.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClusterMapMarker : MapMarker
{
	#region FIELDS
	[Header("Images")]
	[SerializeField]
	private Image iconimage;
	[SerializeField]
	private Image mapimage;
	[SerializeField]
	private MapMarker playermarker;
	/// <summary>
	/// Set only when Player.Instance exists at Start, so it can stay null.
	/// </summary>
	private Transform playertransform;
	private ClusterIcon icon;
	private Image clusterimage;
	/// <summary>
	/// Shared alpha ceiling for the cluster image target and the icon fade.
	/// </summary>
	public const float maxalpha = 0.8f;
	public bool activated = false;
	bool done = false;
	[Header("DEBUG")]
	public string activatebutton;

	IPausable pausable;
	/// <summary>
	/// Reference size of the map image; the marker scale is the real size divided by these.
	/// </summary>
	private const float mapimagewidth = 2048f;
	private const float mapimageheight = 2048f;
	#endregion
	#region PROPERTIES
	float ALPHATARGET
	{
		get
		{
			return activated ? maxalpha : 0f;
		}
	}
	#endregion
	void Start()
	{
		base.Start();
		setrotation = false;

		Player p = Player.Instance;
		if(p != null)
		{
			playertransform = p.transform;
		}

		Singleton<PauseHandler>.Instance.GetPausable(PauseHandler.PauseType.Ingame, out pausable);

		RectTransform rect = GetComponent<RectTransform>();
		// For example, a 1024 by 512 map image gives a scale of 0.5 by 0.25.
		Vector2 sizevalues = new Vector2(mapimage.rectTransform.sizeDelta.x / mapimagewidth, mapimage.rectTransform.sizeDelta.y / mapimageheight);
		rect.localScale = new Vector3(sizevalues.x, sizevalues.y, 1);

		clusterimage = GetComponent<Image>();

		//create ClusterIcon, give image and offset-position
		if(iconimage != null)
		{
			// World-space offset from the icon to the cluster image, scaled by the same factors as
			// the marker.
			Vector2 iconoffset = clusterimage.transform.position - iconimage.transform.position;
			iconoffset.x *= sizevalues.x;
			iconoffset.y *= sizevalues.y;
			icon = new ClusterIcon(this.iconimage, map, this, iconoffset);
		}

		// Called last, because it needs clusterimage and icon to be assigned already.
		Deactivate();
	}
	#region UPDATE
	void Update()
	{
		// Busy while alpha is more than 0.05 from the target: with target 0.8 and alpha 0.7, the
		// gap is 0.1, so it is busy.
		this.isbusy = Mathf.Abs(ALPHATARGET - this.clusterimage.color.a) > 0.05f;

		if(this.clusterimage.color.a < ALPHATARGET)
		{
			FadeIn();
		}

		DebugControls();
	}
	#endregion
	#region METHODS
	void FadeIn()
	{
	}

	/// <summary>
	/// Steps this marker's sibling index one place at a time until its order matches the player
	/// marker's. It moves up while the tracked y is above the player and the player index is
	/// higher, and down in the opposite case. Needs playertransform to be set, or it throws a
	/// NullReferenceException.
	/// </summary>
	void AdjustSortingOrder()
	{
		bool adjusting = true;
		while(adjusting)
		{
			//adjust the transforms sibling index, if:
			//	its higher and the player is below
			//	its lower and the player is higher
			int siblingindex = transform.GetSiblingIndex();
			int playerindex = this.playermarker.transform.GetSiblingIndex();
			int incrementvalue = 0;
			if(this.trackingTransform.position.y > this.playertransform.position.y && playerindex > siblingindex)
			{
				incrementvalue = 1;
			}
			if(this.trackingTransform.position.y < this.playertransform.position.y && playerindex < siblingindex)
			{
				incrementvalue = -1;
			}
			if(incrementvalue != 0)
			{
				transform.SetSiblingIndex(siblingindex + incrementvalue);
			}
			else
			{
				adjusting = false;
			}
		}
	}

	/// <summary>
	/// Acts only on the first call while not activated, so repeat calls don't pause again or
	/// restart the map move.
	/// </summary>
	public void Discover()
	{
		if(!activated)
		{
			map.GoToOverTime(this, 1f);
			Singleton<PauseHandler>.Instance.Pause(pausable);
			activated = true;
		}
	}

	public void Deactivate()
	{
		activated = false;
		// Only the alpha changes to 0; the RGB values are kept.
		clusterimage.color = new Color(this.clusterimage.color.r, this.clusterimage.color.g, this.clusterimage.color.b, 0f);

		// icon exists only when iconimage was assigned at Start, so the same check guards the
		// call.
		if(iconimage != null)
		{
			icon.Deactivate();
		}
	}

	void DebugControls()
	{
	}
	#endregion
}

class ClusterIcon
{
	Image img;
	RectTransform rect;
	ClusterMapMarker parent;
	Map map;
	public Vector2 startposition;
	float fadeintimer;
	float sine;
	public bool SHOWING
	{
		get
		{
			// True once the timer falls below 0.1. Deactivate resets the timer to 1, which makes
			// this false.
			return this.fadeintimer < 0.1f;
		}
	}
	public ClusterIcon(Image img, Map map, ClusterMapMarker parent, Vector2 offset)
	{
		this.img = img;
		this.map = map;
		this.parent = parent;
		this.rect = this.img.rectTransform;
		this.startposition = this.rect.localPosition;

		// A random start phase from 0 to 100 radians gives each icon its own bob offset.
		this.sine = Random.Range(0f, 100f);

		Deactivate();
	}
	public void Update()
	{
		//alpha to 0.8
		Color newcolor = this.img.color;
		// Each frame closes part of the gap, a share equal to 2 times the frame time. Unscaled
		// time makes this independent of Time.timeScale.
		newcolor.a = Mathf.Lerp(newcolor.a, ClusterMapMarker.maxalpha, 2f * Time.unscaledDeltaTime);
		this.img.color = newcolor;

		// At a timer of 1 the icon sits 20 units above its start with no bob. As the timer nears 0
		// it settles at the start, bobbing up to 10 units by the sine.
		this.rect.localPosition = this.startposition + new Vector2(0f, 20f) * this.fadeintimer + new Vector2(0, Mathf.Sin(this.sine) * (1f - this.fadeintimer) * 10f);
		if(this.parent.activated)
		{
			// The phase advances only while the parent is activated, so the bob freezes otherwise.
			this.sine += Time.unscaledDeltaTime;
		}

		//fadeintimer to 0
		this.fadeintimer = Mathf.Lerp(this.fadeintimer, 0f, 6f * Time.unscaledDeltaTime);
	}
	public void Deactivate()
	{
		this.img.color = new Color(this.img.color.r, this.img.color.g, this.img.color.b, 0f);
		// A timer of 1 puts the icon back at its 20-unit raised offset for the next fade-in.
		this.fadeintimer = 1f;
	}
}
