using System;

namespace WelviDex.Promises
{
    /// <summary>
    /// An operation that completes later with a value of type <typeparamref name="T"/>.
    /// </summary>
    public interface IPromise<T>
    {
        /// <summary>
        /// Runs the handler with the value on success; the returned promise carries the same value.
        /// </summary>
        IPromise<T> Then(Action<T> onResolved);

        /// <summary>
        /// Runs the handler with the value on success and waits for the promise it returns.
        /// </summary>
        IPromise Then(Func<T, IPromise> onResolved);

        /// <summary>
        /// Runs the handler with the value on success and takes on the value of the promise it
        /// returns.
        /// </summary>
        IPromise<C> Then<C>(Func<T, IPromise<C>> onResolved);

        /// <summary>
        /// Runs the handler on rejection and passes the rejection on.
        /// </summary>
        IPromise<T> Catch(Action<Exception> onRejected);

        /// <summary>
        /// Ends a chain: the handler runs only on success; a rejection is ignored.
        /// </summary>
        void Done(Action<T> onResolved);
    }
}
