// Stand-in for XInputDotNet: which of the four pads.
namespace XInputDotNetPure
{
	/// <summary>
	/// One of the four XInput pads.
	/// </summary>
	public enum PlayerIndex
	{
		One = 0,
		Two,
		Three,
		Four,
	}
}
