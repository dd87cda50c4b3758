/*
 * Each frame draws a red debug line from this object to its nearest field cell.
 */
using UnityEngine;

public class TestVectorPosition : MonoBehaviour {

	public VectorField field;


	void Update () {

		VectorFieldPoint point = field.GetClosestFieldPoint(transform.position);

		Debug.DrawLine(transform.position, point.Point, Color.red);
	}
}
