using System;
using System.Collections.Generic;

namespace WelviDex.Promises
{
    /// <summary>
    /// A promise without a value, settled once by <see cref="Resolve"/> or <see cref="Reject"/>.
    /// </summary>
    public class Promise : IPromise
    {
        private readonly List<Action> resolveHandlers = new List<Action>();
        private readonly List<Action<Exception>> rejectHandlers = new List<Action<Exception>>();
        /// <summary>
        /// Kept so that a handler added after rejection still receives the exception.
        /// </summary>
        private Exception rejection;

        public PromiseState CurState { get; private set; }

        public static IPromise Resolved()
        {
            var promise = new Promise();
            promise.Resolve();
            return promise;
        }

        public static IPromise Rejected(Exception ex)
        {
            var promise = new Promise();
            promise.Reject(ex);
            return promise;
        }

        /// <summary>
        /// Resolves once every promise has; rejects on the first rejection.
        /// </summary>
        public static IPromise All(params IPromise[] promises)
        {
            return All((IEnumerable<IPromise>)promises);
        }

        public static IPromise All(IEnumerable<IPromise> promises)
        {
            var list = new List<IPromise>(promises);
            var result = new Promise();
            int remaining = list.Count;
            // With nothing to wait on, the result resolves now; no Done callback would ever fire
            // to resolve it.
            if (remaining == 0)
            {
                result.Resolve();
                return result;
            }

            foreach (IPromise promise in list)
            {
                promise.Catch(ex =>
                {
                    // Another input may reject after the result has settled. The state check
                    // avoids the exception Reject throws on a second settle.
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.Reject(ex);
                    }
                });
                promise.Done(() =>
                {
                    remaining--;
                    // Resolves when the last input resolves, unless a rejection settled the result
                    // first.
                    if (remaining == 0 && result.CurState == PromiseState.Pending)
                    {
                        result.Resolve();
                    }
                });
            }

            return result;
        }

        /// <summary>
        /// Runs each step after the previous one resolved; rejects on the first failure.
        /// </summary>
        public static IPromise Sequence(params Func<IPromise>[] steps)
        {
            // Starting from a resolved promise runs the first step at once. With no steps, the
            // result is already resolved.
            IPromise chain = Resolved();
            foreach (Func<IPromise> step in steps)
            {
                chain = chain.Then(step);
            }

            return chain;
        }

        public void Resolve()
        {
            if (CurState != PromiseState.Pending)
            {
                throw new InvalidOperationException("Attempt to resolve a promise that is already in state: " + CurState);
            }

            // State is set before handlers run, so a handler that subscribes again is served at
            // once instead of being queued on a list that is being dropped.
            CurState = PromiseState.Resolved;
            var handlers = resolveHandlers.ToArray();
            resolveHandlers.Clear();
            rejectHandlers.Clear();
            foreach (Action handler in handlers)
            {
                handler();
            }
        }

        public void Reject(Exception ex)
        {
            if (CurState != PromiseState.Pending)
            {
                throw new InvalidOperationException("Attempt to reject a promise that is already in state: " + CurState);
            }

            rejection = ex;
            CurState = PromiseState.Rejected;
            var handlers = rejectHandlers.ToArray();
            resolveHandlers.Clear();
            rejectHandlers.Clear();
            foreach (Action<Exception> handler in handlers)
            {
                handler(ex);
            }
        }

        /// <summary>
        /// Adds the two handlers; the one that fits runs at once if the promise is settled.
        /// </summary>
        private void Subscribe(Action onResolved, Action<Exception> onRejected)
        {
            // On a settled promise the handler runs synchronously, before Then, Catch or Done
            // returns.
            switch (CurState)
            {
                case PromiseState.Resolved:
                    onResolved();
                    break;
                case PromiseState.Rejected:
                    onRejected(rejection);
                    break;
                default:
                    resolveHandlers.Add(onResolved);
                    rejectHandlers.Add(onRejected);
                    break;
            }
        }

        public IPromise Then(Action onResolved)
        {
            var result = new Promise();
            Subscribe(() =>
            {
                try
                {
                    onResolved();
                }
                catch (Exception ex)
                {
                    result.Reject(ex);
                    return;
                }

                // Reached only if onResolved did not throw; a throw rejects the result instead.
                result.Resolve();
            }, result.Reject);
            return result;
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            var result = new Promise();
            Subscribe(() =>
            {
                IPromise next;
                try
                {
                    next = onResolved();
                }
                catch (Exception ex)
                {
                    result.Reject(ex);
                    return;
                }

                // The result settles the way the returned promise does.
                next.Catch(result.Reject);
                next.Done(result.Resolve);
            }, result.Reject);
            return result;
        }

        public IPromise Catch(Action<Exception> onRejected)
        {
            var result = new Promise();
            Subscribe(result.Resolve, ex =>
            {
                try
                {
                    onRejected(ex);
                }
                catch (Exception thrown)
                {
                    result.Reject(thrown);
                    return;
                }

                // Even after a handler that returns normally, the result still rejects with the
                // same exception. A handler that throws rejects it with the new one.
                result.Reject(ex);
            });
            return result;
        }

        public void Done(Action onResolved)
        {
            Subscribe(() =>
            {
                try
                {
                    onResolved();
                }
                catch (Exception ex)
                {
                    // A throw from a Done handler is logged, not passed on, and rejections are
                    // ignored.
                    UnityEngine.Debug.LogException(ex);
                }
            }, ex => { });
        }
    }
}
