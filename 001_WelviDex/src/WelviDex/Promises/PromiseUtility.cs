using System;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using UnityEngine;

namespace WelviDex.Promises
{
    /// <summary>
    /// Runs routines as promises: the promise resolves when the routine ends, and rejects if it throws.
    /// </summary>
    public static class PromiseUtility
    {
        /// <summary>
        /// Runs a MEC routine on the shared <see cref="Timing"/> instance.
        /// </summary>
        public static IPromise RunMEC(IEnumerator<float> routine)
        {
            var promise = new Promise();
            Timing.RunCoroutine(Track(routine, promise));
            return promise;
        }

        /// <summary>
        /// Runs an engine coroutine on the behaviour.
        /// </summary>
        public static IPromise RunCoroutine(this MonoBehaviour behaviour, IEnumerator routine)
        {
            var promise = new Promise();
            behaviour.StartCoroutine(Track(routine, promise));
            return promise;
        }

        private static IEnumerator<float> Track(IEnumerator<float> routine, Promise promise)
        {
            while (true)
            {
                try
                {
                    if (!routine.MoveNext())
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    promise.Reject(ex);
                    yield break;
                }

                yield return routine.Current;
            }

            promise.Resolve();
        }

        private static IEnumerator Track(IEnumerator routine, Promise promise)
        {
            yield return routine;
            promise.Resolve();
        }
    }
}
