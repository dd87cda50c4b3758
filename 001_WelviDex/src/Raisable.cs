/*
 * Moves its transform from the current local position to raisedPosition over raiseTime seconds,
 * either on Start or when Raise is called. A coroutine lerps the position once per frame and sets
 * the exact end position when it finishes.
 */
using DarkTonic.MasterAudio;
using System.Collections;
using UnityEngine;


	public class Raisable : MonoBehaviour 
	{
		public bool raiseOnStart = false;
		public float raiseTime = 1f;
		public Vector3 raisedPosition = Vector3.zero;
		public bool raisedPositionIsLocal = true;

		void Start()
		{
			if(this.raiseOnStart)
			{
				this.Raise();
			}
		}

		public void Raise()
		{
			this.StartCoroutine(Raise(
				this.transform,
				true, 
				this.transform.localPosition, 
				this.raisedPosition, 
				this.raiseTime));
		}

		public IEnumerator Raise(Transform t, bool local, Vector3 start, Vector3 end, float transitionTime)
		{
			float enterTime = Time.time;
			float percentage = 0f;

			if(local)
				t.localPosition = start;
			else
				t.position = start;

			while(percentage < 1f)
			{
				float timeSinceStart = Time.time - enterTime;
				// Percentage can go past 1 on the last frame. Vector3.Lerp clamps it, and the
				// assignment after the loop places the transform exactly at the end.
				percentage = timeSinceStart / transitionTime;

				if(local)
					t.localPosition = Vector3.Lerp(start, end, percentage);
				else
					t.position = Vector3.Lerp(start, end, percentage);

				yield return new WaitForEndOfFrame();
			}

			if(local)
				t.localPosition = end;
			else
				t.position = end;
		}
	}
