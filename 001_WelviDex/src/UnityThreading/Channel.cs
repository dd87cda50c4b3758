namespace UnityThreading
{
	/// <summary>
	/// A channel that can transfer objects between multiple threads.
	/// </summary>
	public class Channel : Channel<object>
	{
	}
}
