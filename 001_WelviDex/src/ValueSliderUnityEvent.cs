/*
 * A serializable UnityEvent carrying ValueSliderEventArgs, so listeners can be set in the
 * inspector.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ValueSliderUnityEvent : UnityEvent<ValueSliderEventArgs>
{
}
