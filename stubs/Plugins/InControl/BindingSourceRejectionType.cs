// Stand-in for InControl: why a binding found while listening was not added.
namespace InControl
{
	/// <summary>
	/// Why a binding found while listening was not added.
	/// </summary>
	public enum BindingSourceRejectionType
	{
		None,
		DuplicateBindingOnAction,
		DuplicateBindingOnActionSet
	}
}
