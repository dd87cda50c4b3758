/*
 * Turns this object a quarter turn about its local vertical axis, in the direction of the slider
 * value's sign. Input is ignored until the one-second turn has ended.
 */
using UnityEngine;

namespace EastTemple
{
    public class RotatingMidSection : MonoBehaviour
    {
        private bool isRotating;

        public void Input(IndexSliderEventArgs args)
        {
            if (args.Value == 0)
                return;

            // Only the sign counts, so values 1 and 3 give the same turn.
            Rotate(transform, transform.rotation, transform.rotation*Quaternion.Euler(0f, 90f*Mathf.Sign(args.Value), 0f),
                1f);
        }

        private void Rotate(Transform t, Quaternion startRotation, Quaternion endRotation, float time)
        {
            if (isRotating)
                return;

            isRotating = true;
            StartCoroutine(t.Rotate(startRotation, endRotation, time));

            StartCoroutine(Extensions.DelayedAction(time, () => { isRotating = false; }));
        }
    }
}
