// Part of the engine stand-in (UnityEngine): ISerializationCallbackReceiver, the callbacks around the
// engine's serialization of an object.
namespace UnityEngine
{
	/// <summary>
	/// An object that the engine tells before it serializes it and after it deserializes it.
	/// </summary>
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();

		void OnAfterDeserialize();
	}
}
