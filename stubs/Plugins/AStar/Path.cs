// Stand-in for the A* Pathfinding Project: a path request and its answer.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// Called when a path has been calculated (or has failed).
	/// </summary>
	public delegate void OnPathDelegate(Path p);

	/// <summary>
	/// A path from a start point to an end point. This stand-in has no navigation graph: the path is
	/// the straight line from start to end.
	/// </summary>
	public class Path
	{
		/// <summary>The points of the path, start first.</summary>
		public List<Vector3> vectorPath = new List<Vector3>();

		/// <summary>True if the path failed.</summary>
		public bool error;

		internal OnPathDelegate callback;
	}
}
