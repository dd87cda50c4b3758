/*
 * Stores the slider setting through the base class, then writes the value, converted by
 * AudioUtility.LinearToDecibel, to the named mixer parameter.
 */
using UnityEngine;

public class AudioSliderSetter : SliderSetter
{
    [SerializeField]
    private string paramName = string.Empty;

    public override void OnValueChanged(float value)
    {
        base.OnValueChanged(value);
        
        MixerManager.instance.Mixer.SetFloat(paramName, 
            AudioUtility.LinearToDecibel(value));
    }
}
