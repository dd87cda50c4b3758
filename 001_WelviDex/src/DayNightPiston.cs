/*
 * Moves the object along the line from basePosition to maxPosition by the slider value.
 * Vector3.Lerp clamps the value to 0..1, so 0.5 places it at the midpoint.
 */
using UnityEngine;

public class DayNightPiston : MonoBehaviour
{
    [SerializeField]
    private Vector3 basePosition;

    [SerializeField]
    private Vector3 maxPosition;

    public void Input(ValueSliderEventArgs args)
    {
        transform.localPosition = Vector3.Lerp(this.basePosition, this.maxPosition, args.Value);
    }
}
