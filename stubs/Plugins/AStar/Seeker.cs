// Stand-in for the A* Pathfinding Project: the component that asks for paths.
using System;
using UnityEngine;

namespace Pathfinding
{
	/// <summary>
	/// Asks for paths for its object. There is no navigation graph here: a path is the straight line
	/// from start to end. As with the real pathfinder, the answer is not given at once: it comes through
	/// the callback on the next frame, and until then <see cref="IsDone"/> is false. A new request
	/// replaces one still waiting (whose callback is then never called).
	/// </summary>
	public class Seeker : MonoBehaviour
	{
		[NonSerialized] private Path pending;

		/// <summary>True when no path request is waiting for its answer.</summary>
		public bool IsDone()
		{
			return pending == null;
		}

		/// <summary>Asks for a path from <paramref name="start"/> to <paramref name="end"/>.</summary>
		public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback)
		{
			Path path = new Path();
			path.vectorPath.Add(start);
			path.vectorPath.Add(end);
			path.callback = callback;
			pending = path;
			return path;
		}

		private void Update()
		{
			Path path = pending;
			if (path == null)
			{
				return;
			}

			pending = null;
			if (path.callback != null)
			{
				path.callback(path);
			}
		}
	}
}
