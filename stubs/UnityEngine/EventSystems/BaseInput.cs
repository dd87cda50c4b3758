// Part of the engine stand-in (UnityEngine.EventSystems): the input an input module reads, passed
// through to the engine's Input.
namespace UnityEngine.EventSystems
{
	/// <summary>
	/// The input an input module reads; a module may be given another one to read from.
	/// </summary>
	public class BaseInput : UIBehaviour
	{
		public virtual Vector2 mousePosition
		{
			get { return Input.mousePosition; }
		}

		public virtual Vector2 mouseScrollDelta
		{
			get { return Input.mouseScrollDelta; }
		}

		public virtual bool GetMouseButtonDown(int button)
		{
			return Input.GetMouseButtonDown(button);
		}

		public virtual bool GetMouseButtonUp(int button)
		{
			return Input.GetMouseButtonUp(button);
		}

		public virtual bool GetMouseButton(int button)
		{
			return Input.GetMouseButton(button);
		}

		public virtual float GetAxisRaw(string axisName)
		{
			return Input.GetAxisRaw(axisName);
		}
	}
}
