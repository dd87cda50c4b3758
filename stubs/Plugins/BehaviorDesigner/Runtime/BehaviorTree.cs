// Stand-in for Behavior Designer: the behaviour tree component that scenes carry.
namespace BehaviorDesigner.Runtime
{
	/// <summary>
	/// The behaviour tree component (all its workings are on <see cref="Behavior"/>).
	/// </summary>
	public class BehaviorTree : Behavior
	{
	}
}
