/*
 * Lets code without its own MonoBehaviour start a coroutine on the StaticCoroutine singleton and
 * get its handle back.
 */
using System.Collections;
using UnityEngine;

public class StaticCoroutine : Singleton<StaticCoroutine>
{
    public static Coroutine RunCoroutine(IEnumerator routine)
    {
        return Instance.StartCoroutine(routine);
    }
}
