// Stand-in for the Bezier spline walker: moves an object along a spline, from control point to
// control point.
using System;
using UnityEngine;

/// <summary>
/// Walks its object along a spline. Plain: there is no spline, so it keeps only whether it walks or
/// idles, and reaches no control point.
/// </summary>
public class BezierControlPointWalker : MonoBehaviour
{
	/// <summary>Raised with the index of a control point when the walker reaches it.</summary>
	public event Action<int> OnReachedControlPoint;

	/// <summary>True while the walker stands still.</summary>
	public bool IsIdling { get; private set; }

	/// <summary>Walks on.</summary>
	public void Play()
	{
		IsIdling = false;
	}

	/// <summary>Stops where it is.</summary>
	public void Pause()
	{
		IsIdling = true;
	}
}
