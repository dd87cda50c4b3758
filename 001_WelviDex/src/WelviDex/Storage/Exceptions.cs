/*
 * Two exception types, one for failed saves and one for failed loads, each with message,
 * inner-exception and serialization constructors.
 */
using System;
using System.Runtime.Serialization;

namespace WelviDex.Storage
{
	#region Save Exceptions

	[Serializable]
	public class FailedToSaveException : Exception
	{
		public FailedToSaveException()
		{
		}

		public FailedToSaveException(string message)
			: base(message)
		{
		}

		public FailedToSaveException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected FailedToSaveException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}
	}

	#endregion

	#region Load Exceptions

	[Serializable]
	public class FailedToLoadException : Exception
	{
		public FailedToLoadException()
		{
		}

		public FailedToLoadException(string message)
			: base(message)
		{
		}

		public FailedToLoadException(string message, Exception inner)
			: base(message, inner)
		{
		}

		protected FailedToLoadException(
			SerializationInfo info,
			StreamingContext context)
			: base(info, context)
		{
		}
	}

	#endregion
}
