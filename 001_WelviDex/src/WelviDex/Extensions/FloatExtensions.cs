namespace WelviDex.Extensions
{
	/// <summary>
	/// Helpers on floats.
	/// </summary>
	public static class FloatExtensions
	{
		/// <summary>
		/// Maps the value linearly from the range [fromMin, fromMax] onto [toMin, toMax], without
		/// clamping.
		/// </summary>
		public static float Remap(this float value, float fromMin, float fromMax, float toMin, float toMax)
		{
			return toMin + (value - fromMin) / (fromMax - fromMin) * (toMax - toMin);
		}
	}
}
