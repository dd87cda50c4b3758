// Part of the engine stand-in (UnityEngine.EventSystems): the base of the UI's components.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Base of the UI components: the script messages as overridable members.
	/// </summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected UIBehaviour()
		{
		}

		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		/// <summary>Whether the component is enabled and its object active.</summary>
		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}

		/// <summary>Whether the component has been destroyed.</summary>
		public bool IsDestroyed()
		{
			return this == null;
		}

		protected virtual void OnRectTransformDimensionsChange()
		{
		}

		protected virtual void OnDidApplyAnimationProperties()
		{
		}

		protected virtual void OnCanvasGroupChanged()
		{
		}
	}
}
