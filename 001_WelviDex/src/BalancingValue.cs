/*
 * Tracks an integer that UpdateValue raises by one when delta is below the target and lowers
 * otherwise, with ties lowering it; Current clamps the read to the minimum, while the stored count
 * can keep falling.
 */
using UnityEngine;

public struct BalancingValue
{
    private int current;
    private readonly int minimum;
    private readonly float deltaTarget;

    public BalancingValue(int current, float deltaTarget, int minimum = 0)
    {
        this.current = current;
        this.minimum = minimum;
        this.deltaTarget = deltaTarget;
    }

    public int Current { get { return Mathf.Max(current, minimum); } }

    public void UpdateValue(float delta)
    {
        if (delta < deltaTarget)
        {
            current++;
        }
        else
        {
            current--;
        }
    }
}
