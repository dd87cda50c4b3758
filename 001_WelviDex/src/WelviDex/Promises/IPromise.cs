using System;

namespace WelviDex.Promises
{
    /// <summary>
    /// An operation that completes later without a value. Handlers run synchronously, in the order
    /// they were added; a handler added to a settled promise runs at once.
    /// </summary>
    public interface IPromise
    {
        /// <summary>
        /// Runs the handler on success; the returned promise resolves after it, or rejects with what
        /// it throws. A rejection passes on without running the handler.
        /// </summary>
        IPromise Then(Action onResolved);

        /// <summary>
        /// Runs the handler on success and waits for the promise it returns.
        /// </summary>
        IPromise Then(Func<IPromise> onResolved);

        /// <summary>
        /// Runs the handler on rejection and passes the rejection on: the returned promise rejects
        /// too, and resolves only if this one does.
        /// </summary>
        IPromise Catch(Action<Exception> onRejected);

        /// <summary>
        /// Ends a chain: the handler runs only on success; a rejection is ignored.
        /// </summary>
        void Done(Action onResolved);
    }
}
