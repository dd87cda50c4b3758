// Stand-in for the Bezier spline walker: moves an object along a spline, from control point to
// control point.
using System;
using UnityEngine;

/// <summary>
/// Walks its object from control point to control point at its speed, in straight lines (there is
/// no spline between them). At each point it reaches it raises OnReachedControlPoint with the
/// point's index and idles there until played on; after the last point it stays.
/// </summary>
public class BezierControlPointWalker : MonoBehaviour
{
	/// <summary>The control points in world space, in walking order.</summary>
	[SerializeField]
	private Vector3[] controlPoints = new Vector3[0];

	/// <summary>Metres a second.</summary>
	[SerializeField]
	private float speed = 1f;

	/// <summary>The index of the point it walks to.</summary>
	private int next;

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

	private void Update()
	{
		if (IsIdling || next >= controlPoints.Length)
		{
			return;
		}

		transform.position = Vector3.MoveTowards(transform.position, controlPoints[next], speed * Time.deltaTime);
		if (transform.position == controlPoints[next])
		{
			IsIdling = true;
			next++;
			if (OnReachedControlPoint != null)
			{
				OnReachedControlPoint(next - 1);
			}
		}
	}
}
