/*
 * Carries a slider change: either one value for value or delta output, or a two-axis composite, in
 * which case Value stays at its default of zero.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class ValueSliderEventArgs
{
	[SerializeField]
	private readonly ValueSlider valueSlider;
	[SerializeField]
	private readonly float value;
	[SerializeField]
	private readonly Vector2 composite;

	public ValueSliderEventArgs(ValueSlider slider, float val)
	{
		valueSlider = slider;
		value = val;
		composite = Vector2.zero;
	}

	public ValueSliderEventArgs(ValueSlider slider, Vector2 comp)
	{
		valueSlider = slider;
		composite = comp;
	}

	public ValueSlider ValueSlider
	{
		get { return valueSlider; }
	}

	public float Value
	{
		get { return value; }
	}

	public Vector2 Composite
	{
		get { return composite; }
	}
}
