/*
 * Signs the current user in through the Galaxy SDK and reports the outcome through a promise.
 * Initialize resolves the platform system from the service locator; if Galaxy is started it
 * registers an auth listener and an operational-state listener, then calls SignIn, and the auth
 * callbacks later settle the promise. The promise is resolved, never rejected, whether sign-in
 * succeeds, fails, throws InvalidStateError or is skipped because the service isn't running. Valid
 * is set true only on success, and Initialized is set on every one of these paths.
 */
using System;
using Galaxy.Api;
using WelviDex.Promises;

namespace WelviDex.Users {
  public class GalaxyUserHandle : UserHandle {
    private class GalaxyOperationCallback : IOperationalStateChangeListener {
      private readonly Action<IOperationalStateChangeListener.OperationalState> operationStateChanged;

      public GalaxyOperationCallback(Action<IOperationalStateChangeListener.OperationalState> operationStateChanged = null) {
        this.operationStateChanged = operationStateChanged;

        // Constructing the object registers it with the Galaxy listener registrar, so callers only
        // need to create it.
        GalaxyInstance.ListenerRegistrar().Register(GalaxyTypeAwareListenerOperationalStateChange.GetListenerType(), this);
      }
      public override void OnOperationalStateChanged(uint operationalState) {
        // Casts the raw SDK value to the enum; with no delegate supplied, as in this class's use,
        // the state is ignored.
        IOperationalStateChangeListener.OperationalState state = (IOperationalStateChangeListener.OperationalState)operationalState;

        if(operationStateChanged != null) {
          operationStateChanged(state);
        }
      }
    }

    private class GalaxyUserCallback : IAuthListener {
      private readonly Action authSuccess;
      private readonly Action<IAuthListener.FailureReason> authFailure;
      private readonly Action authLost;

      public GalaxyUserCallback(Action authSuccess = null, Action<IAuthListener.FailureReason> authFailure = null, Action authLost = null) {
        this.authSuccess = authSuccess;
        this.authFailure = authFailure;
        this.authLost = authLost;

        // Like the operational listener, it registers itself at construction, so it must exist
        // before SignIn is called.
        GalaxyInstance.ListenerRegistrar().Register(GalaxyTypeAwareListenerAuth.GetListenerType(), this);
      }

      public override void OnAuthSuccess() {
        if(authSuccess != null) {
          authSuccess();
        }
      }

      public override void OnAuthFailure(IAuthListener.FailureReason failureReason) {
        Logger.Logger.Log("OnAuthFailure");

        if(authFailure != null) {
          authFailure(failureReason);
        }
      }

      public override void OnAuthLost() {
        Logger.Logger.Log("OnAuthLost");

        if(authLost != null) {
          authLost();
        }
      }
    }

    private GalaxyUserCallback userCallback;
    private GalaxyOperationCallback operationCallback;
    private GalaxyID galaxyID;
    private Promise initPromise;

    public bool Valid { get; private set; }
    private GalaxyPlatformSystem galaxySystem;

    public GalaxyUserHandle() { }

    public override IPromise Initialize() {
      var system = ServiceLocator.Resolve<IPlatformSystem>();
      // Requires the registered IPlatformSystem to be a GalaxyPlatformSystem; for any other type
      // the cast yields null.
      galaxySystem = system as GalaxyPlatformSystem;
      
      // A new promise per call; the callbacks resolve whichever promise is stored at that moment.
      initPromise = new Promise();
      
      if(galaxySystem.IsStarted) {
        userCallback = new GalaxyUserCallback(SigninSuccess, SigninFailure, AuthenticationLost);
        operationCallback = new GalaxyOperationCallback();
        
        SignIn();
      } else {
        Log("Skipping sign in since the Galaxy service isn't running");

        // Valid stays false here, so callers can tell a skipped sign-in from a real one.
        this.Initialized = true;
        
        initPromise.Resolve();
      }

      return initPromise;
    }

    private void AuthenticationLost() {
      Log("Authentication Lost");
    }

    private void SigninSuccess() {
      // The ID is read only once authentication has succeeded.
      galaxyID = GalaxyInstance.User().GetGalaxyID();

      Log(galaxyID + " signed in.");

      this.Initialized = true;
      this.Valid = true;

      initPromise.Resolve();
    }

    private void SigninFailure(IAuthListener.FailureReason failureReason) {
      Log("Signin failed: " + failureReason);

      this.Valid = false;

      this.Initialized = true;

      // Failure still resolves rather than rejects, so awaiting code must check Valid.
      initPromise.Resolve();
    }

    private void SignIn() {
      try {
        GalaxyInstance.User().SignIn();
      } catch(GalaxyInstance.InvalidStateError e) {
        HandleError(e);

        this.Valid = false;
        this.Initialized = true;

        initPromise.Resolve();
      }
    }

    private void HandleError(GalaxyInstance.Error error) {
      Log(error.Message);
    }

    private void Log(string message) {
      Logger.Logger.Log("[Galaxy User Handle] " + message);
    }
  }
}
