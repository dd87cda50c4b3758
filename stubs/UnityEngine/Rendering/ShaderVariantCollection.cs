// Part of the engine stand-in (UnityEngine): ShaderVariantCollection — shader variants to compile ahead.
namespace UnityEngine
{
	/// <summary>
	/// A set of shader variants the game compiles before it needs them (WarmUp).
	/// </summary>
	public sealed class ShaderVariantCollection : Object
	{
		public ShaderVariantCollection()
		{
		}

		/// <summary>Compiles the variants: the stand-in draws nothing, so there is nothing to compile.</summary>
		public void WarmUp()
		{
		}
	}
}
