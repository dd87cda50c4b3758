using System;
using System.Collections.Generic;

namespace WelviDex.Promises
{
    /// <summary>
    /// A promise of a value, settled once by <see cref="Resolve"/> or <see cref="Reject"/>.
    /// </summary>
    public class Promise<T> : IPromise<T>
    {
        private readonly List<Action<T>> resolveHandlers = new List<Action<T>>();
        private readonly List<Action<Exception>> rejectHandlers = new List<Action<Exception>>();
        /// <summary>
        /// The value and the rejection are kept so that handlers added after settling still receive
        /// them.
        /// </summary>
        private T value;
        private Exception rejection;

        public PromiseState CurState { get; private set; }

        public static IPromise<T> Resolved(T value)
        {
            var promise = new Promise<T>();
            promise.Resolve(value);
            return promise;
        }

        public static IPromise<T> Rejected(Exception ex)
        {
            var promise = new Promise<T>();
            promise.Reject(ex);
            return promise;
        }

        /// <summary>
        /// Resolves with every value, in the order of the promises, once all have resolved; rejects
        /// on the first rejection.
        /// </summary>
        public static IPromise<IEnumerable<T>> All(IEnumerable<IPromise<T>> promises)
        {
            // Copied first so the enumerable is walked once and the count is fixed before any
            // callback runs.
            var list = new List<IPromise<T>>(promises);
            var result = new Promise<IEnumerable<T>>();
            // Each value lands at its input's index, so the output keeps the input order whatever
            // order the inputs settle in. With no inputs the result is an empty array.
            var values = new T[list.Count];
            int remaining = list.Count;
            if (remaining == 0)
            {
                result.Resolve(values);
                return result;
            }

            for (int i = 0; i < list.Count; i++)
            {
                // A copy per iteration is needed because the lambda would otherwise capture the
                // shared loop variable and see its value after the loop ended.
                int index = i;
                list[i].Catch(ex =>
                {
                    // Another input may reject after the result has settled. The check avoids the
                    // exception Reject throws on a second settle.
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.Reject(ex);
                    }
                });
                list[i].Done(v =>
                {
                    values[index] = v;
                    remaining--;
                    if (remaining == 0 && result.CurState == PromiseState.Pending)
                    {
                        result.Resolve(values);
                    }
                });
            }

            return result;
        }

        public void Resolve(T value)
        {
            if (CurState != PromiseState.Pending)
            {
                throw new InvalidOperationException("Attempt to resolve a promise that is already in state: " + CurState);
            }

            // The value is stored and the state set before handlers run, so a handler that
            // subscribes again is served at once.
            this.value = value;
            CurState = PromiseState.Resolved;
            var handlers = resolveHandlers.ToArray();
            resolveHandlers.Clear();
            rejectHandlers.Clear();
            foreach (Action<T> handler in handlers)
            {
                handler(value);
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

        private void Subscribe(Action<T> onResolved, Action<Exception> onRejected)
        {
            switch (CurState)
            {
                case PromiseState.Resolved:
                    // On a settled promise the handler runs synchronously, before the subscribing
                    // call returns.
                    onResolved(value);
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

        public IPromise<T> Then(Action<T> onResolved)
        {
            var result = new Promise<T>();
            Subscribe(v =>
            {
                try
                {
                    onResolved(v);
                }
                catch (Exception ex)
                {
                    result.Reject(ex);
                    return;
                }

                // The same value is passed on, so a chain of these Thens sees the original value.
                result.Resolve(v);
            }, result.Reject);
            return result;
        }

        /// <summary>
        /// Drops the value. The returned promise has none and settles the way the promise from
        /// onResolved does.
        /// </summary>
        public IPromise Then(Func<T, IPromise> onResolved)
        {
            var result = new Promise();
            Subscribe(v =>
            {
                IPromise next;
                try
                {
                    next = onResolved(v);
                }
                catch (Exception ex)
                {
                    result.Reject(ex);
                    return;
                }

                next.Catch(result.Reject);
                next.Done(result.Resolve);
            }, result.Reject);
            return result;
        }

        public IPromise<C> Then<C>(Func<T, IPromise<C>> onResolved)
        {
            var result = new Promise<C>();
            Subscribe(v =>
            {
                IPromise<C> next;
                try
                {
                    next = onResolved(v);
                }
                catch (Exception ex)
                {
                    result.Reject(ex);
                    return;
                }

                next.Catch(result.Reject);
                next.Done(result.Resolve);
            }, result.Reject);
            return result;
        }

        public IPromise<T> Catch(Action<Exception> onRejected)
        {
            var result = new Promise<T>();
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

                // Even when the handler returns normally, the result still rejects with the same
                // exception. A throwing handler replaces it.
                result.Reject(ex);
            });
            return result;
        }

        public void Done(Action<T> onResolved)
        {
            Subscribe(v =>
            {
                try
                {
                    onResolved(v);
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
