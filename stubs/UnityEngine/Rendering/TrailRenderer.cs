// Part of the engine stand-in (UnityEngine): TrailRenderer — a trail behind a moving object (settings kept;
// no trail is built or drawn).
namespace UnityEngine
{
	/// <summary>
	/// Leaves a trail behind its object: how long a point lives, the trail's widths, and
	/// whether it is adding points.
	/// </summary>
	public sealed class TrailRenderer : Renderer
	{
		[SerializeField] private float m_Time = 5f;

		/// <summary>Seconds a point of the trail lives.</summary>
		public float time
		{
			get { return m_Time; }
			set { m_Time = value; }
		}
	}
}
