// Stand-in for Final IK (RootMotion): the grounder for a full-body biped IK character.
namespace RootMotion.FinalIK
{
	/// <summary>
	/// The grounder that works with <see cref="FullBodyBipedIK"/> (the concrete grounder a scene's
	/// character holds). Plain: it keeps its weight as set.
	/// </summary>
	public class GrounderFBBIK : Grounder
	{
	}
}
