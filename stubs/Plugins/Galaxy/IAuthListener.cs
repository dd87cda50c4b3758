// Stand-in for the Galaxy SDK: the listener of sign-in results.
namespace Galaxy.Api
{
	/// <summary>
	/// Told whether sign-in succeeded, failed, or was lost.
	/// </summary>
	public abstract class IAuthListener : GalaxyTypeAwareListenerAuth
	{
		/// <summary>Why sign-in failed.</summary>
		public enum FailureReason
		{
			FAILURE_REASON_UNDEFINED,
			FAILURE_REASON_GALAXY_SERVICE_NOT_AVAILABLE,
			FAILURE_REASON_GALAXY_SERVICE_NOT_SIGNED_IN,
			FAILURE_REASON_CONNECTION_FAILURE,
			FAILURE_REASON_NO_LICENSE,
			FAILURE_REASON_INVALID_CREDENTIALS,
			FAILURE_REASON_GALAXY_NOT_INITIALIZED,
			FAILURE_REASON_EXTERNAL_SERVICE_FAILURE
		}

		public abstract void OnAuthSuccess();

		public abstract void OnAuthFailure(FailureReason failureReason);

		public abstract void OnAuthLost();
	}
}
