/*
 * A serializable UnityEvent carrying one int, so inspector fields can hold int callbacks.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class IntUnityEvent : UnityEvent<int> {

}
