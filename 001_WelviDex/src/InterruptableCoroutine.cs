/*
 * Wraps a coroutine started on a given MonoBehaviour so the caller can later stop it through that
 * same runner.
 */
using System.Collections;
using UnityEngine;

public struct InterruptableCoroutine
{
    private readonly MonoBehaviour runner;
    private readonly Coroutine coroutine;

    private InterruptableCoroutine(Coroutine coroutine, MonoBehaviour runner)
    {
        this = new InterruptableCoroutine();
        this.coroutine = coroutine;
        this.runner = runner;
    }

    public static InterruptableCoroutine Run(IEnumerator routine, MonoBehaviour runner)
    {
        return new InterruptableCoroutine(runner.StartCoroutine(routine), runner);
    }

    public void Interrupt()
    {
        // A default-constructed value holds no coroutine, so Interrupt does nothing.
        if (coroutine != null)
        {
            runner.StopCoroutine(coroutine);
        }
    }
}
