// Stand-in for InControl: the kinds of binding.
namespace InControl
{
	/// <summary>
	/// The kind of a <see cref="BindingSource"/>.
	/// </summary>
	public enum BindingSourceType
	{
		None,
		DeviceBindingSource,
		KeyBindingSource,
		MouseBindingSource
	}
}
