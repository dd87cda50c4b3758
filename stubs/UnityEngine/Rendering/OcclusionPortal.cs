// Part of the engine stand-in (UnityEngine): OcclusionPortal — a portal that lets occlusion culling see
// through while open (state kept).
namespace UnityEngine
{
	/// <summary>
	/// An occlusion portal: open, cameras see through it; closed, what lies behind is culled.
	/// </summary>
	public sealed class OcclusionPortal : Component
	{
		[SerializeField] private bool m_Open = true;

		public bool open
		{
			get { return m_Open; }
			set { m_Open = value; }
		}
	}
}
