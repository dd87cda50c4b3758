using UnityEngine;

/// <summary>
/// The progress bar attribute is an easy-to-use attribute that automatically draws the Image component of a GameObject's
/// RectTransform on the GameObject's behalf. In many cases, this is used alongside a Slider. This is because a Slider
/// component is not always reflective of the data that it manages. It's a visual of the data but doesn't explicitly
/// mean that the data is being managed directly.
/// 
/// To be clear, this property can only be attached to a RectTransform instance.
/// </summary>
public class ProgressBarAttribute : PropertyAttribute
{

    /// <summary>
    /// The field value is divided by this to get the fill fraction, so 1 treats the value as 0 to 1
    /// and 100 treats it as a percentage.
    /// </summary>
    public float divisor;

    public ProgressBarAttribute(float div = 1f)
    {
        divisor = div;
    }

}
