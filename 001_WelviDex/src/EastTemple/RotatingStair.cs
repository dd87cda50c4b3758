/*
 * Flips a stair between a down state and an up state by rotating it over one second in response to
 * index slider input. Input is ignored while the stair turns.
 */
using UnityEngine;

namespace EastTemple
{
    public class RotatingStair : MonoBehaviour
    {
        private bool isRotating;
        private State currentState = State.Down;

        public void Input(IndexSliderEventArgs args)
        {
            var euler = transform.rotation.eulerAngles;
            // A positive value acts only in the Down state, and a negative one only in the Up
            // state. Any other input does nothing.
            if (currentState == State.Down && args.Value > 0 || currentState == State.Up && args.Value < 0) 
                Rotate(transform, transform.rotation, Quaternion.Euler(180f, euler.y, euler.z), 1f);
        }

        private void Rotate(Transform t, Quaternion startRotation, Quaternion endRotation, float time)
        {
            if (isRotating)
                return;

            isRotating = true;
            StartCoroutine(t.Rotate(startRotation, endRotation, time));

            // The state flips only when the delay ends, at the same moment the flag clears.
            StartCoroutine(Extensions.DelayedAction(time, () =>
            {
                isRotating = false;

                if (currentState == State.Up)
                {
                    currentState = State.Down;
                }
                else if (currentState == State.Down)
                {
                    currentState = State.Up;
                }
            }));
        }

        private enum State
        {
            Up,
            Down
        }
    }
}
