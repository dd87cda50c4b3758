using System;

namespace WelviDex
{
    public delegate void ConstrainedDelegate();

    public delegate void ResumingDelegate();

    public delegate void SuspendingDelegate();

    public delegate void UnconstrainedDelegate();

    public delegate void ConnectionStatusChangedDelegate(ConnectionStatus status);

    /// <summary>
    /// The application's life on the platform: the session, suspending and resuming, constrained
    /// mode and the connection.
    /// </summary>
    public interface ILifetimeService
    {
        Guid sessionID { get; set; }

        event ConstrainedDelegate Constrained;

        event ResumingDelegate Resuming;

        event SuspendingDelegate Suspending;

        event UnconstrainedDelegate Unconstrained;

        event ConnectionStatusChangedDelegate ConnectionStatusChanged;

        Promises.IPromise Initialize();
    }
}
