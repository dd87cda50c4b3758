// Stand-in for uSequencer: a keyframe of the observer timeline (which camera looks at the scene).
using System;
using UnityEngine;

namespace WellFired
{
	/// <summary>
	/// A cut of the observer timeline, with the camera that looks from then on.
	/// </summary>
	[Serializable]
	public class USObserverKeyframe
	{
		[SerializeField]
		private Camera camera;

		public Camera KeyframeCamera
		{
			get { return camera; }
			set { camera = value; }
		}
	}
}
