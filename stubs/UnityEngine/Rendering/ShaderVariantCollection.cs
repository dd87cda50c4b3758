// Part of the engine stand-in (UnityEngine): ShaderVariantCollection — shader variants to compile ahead.
namespace UnityEngine
{
	/// <summary>
	/// A set of shader variants the game compiles before it needs them (WarmUp).
	/// </summary>
	public sealed class ShaderVariantCollection : Object
	{
		private bool warmedUp;

		public ShaderVariantCollection()
		{
		}

		/// <summary>Whether <see cref="WarmUp"/> has run.</summary>
		public bool isWarmedUp
		{
			get { return warmedUp; }
		}

		/// <summary>Compiles the variants: here, marks them compiled.</summary>
		public void WarmUp()
		{
			warmedUp = true;
		}
	}
}
