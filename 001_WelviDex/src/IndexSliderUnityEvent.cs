/*
 * Defines the UnityEvent type the slider raises and its argument. The argument carries the sending
 * slider and either the new index or a -1/1 step, depending on the slider's output mode.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class IndexSliderUnityEvent : UnityEvent<IndexSliderEventArgs> { }

[System.Serializable]
public class IndexSliderEventArgs
{
    [SerializeField]
    private readonly IndexSlider indexSlider;
    public IndexSlider IndexSlider { get { return indexSlider; } }

    [SerializeField]
    private readonly int value;
    public int Value { get { return value; } }


    public IndexSliderEventArgs(IndexSlider slider, int val)
    {
        indexSlider = slider;
        value = val;
    }
}
