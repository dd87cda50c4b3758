/*
 * Lantern object that persists across scene loads and lets callers show or hide its model and both
 * lights together. Awake marks it persistent and caches its transform.
 */
using UnityEngine;

public class Lantern : MonoBehaviour 
{
	#region Const
	public const string ANIM_ACTIVATE = "Activate";
	public const string ANIM_FREEZE = "Freeze";
	public const string ANIM_UNFREEZE = "Unfreeze";

	public const string ANIMPARAM_SMOOTHEDXZVELOCITY = "smoothedXZVelocity";
	public const string ANIMPARAM_XZVELOCITY = "xzVelocity";
	public const string ANIMPARAM_YVELOCITY = "yVelocity";
	#endregion

    public Light MainLight
    {
        get { return mainLight; }
    }

    public Light PlayerLight
    {
        get { return playerLight; }
    }

    public Renderer ModelReference
    {
        get { return modelReference; }
    }

    public Animator AnimatorReference
    {
        get { return animatorReference; }
    }

    public Transform CachedTransform
    {
        get { return cachedTransform; }
    }

    [SerializeField]
    Light mainLight;

    [SerializeField]
    Light playerLight;

    [SerializeField]
    Renderer modelReference;

    [SerializeField]
    Animator animatorReference;

    Transform cachedTransform;

	/// <summary>
	/// Plain flag with no effect inside this class; SetRenderer does not update it.
	/// </summary>
	public bool IsShowing { get; set; }

    /// <summary>
    /// DontDestroyOnLoad keeps this object when scenes change; CachedTransform is null until this
    /// has run.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad( gameObject );
        cachedTransform = transform;
    }

    #region Methods

    /// <summary>
    /// The model renderer is skipped if unassigned, but with includeLight true both MainLight and
    /// PlayerLight must be assigned; passing false toggles only the model.
    /// </summary>
    public void SetRenderer( bool value, bool includeLight = true )
    {
        // Toggle the renderer.
        if( ModelReference != null )
        {
                ModelReference.enabled = value;
        }


        // Toggle the lights as well
        if( includeLight )
        {
            MainLight.enabled = value;
            PlayerLight.enabled = value;
        }
    }

    #endregion
}
