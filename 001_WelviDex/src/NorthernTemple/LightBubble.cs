/*
 * Carries light between pillars as a pooled object. Init sets its path and target and fades its
 * audio in. Fire moves it along the path in one second; on arrival it hands itself to the target's
 * Receive, fades its audio out and returns to the object pool.
 */
using UnityEngine;
using System.Collections;

namespace NorthernTemple
{
	public class LightBubble : MonoBehaviour
	{		
		[SerializeField] private AudioSource audioSource;
		
		private Vector3 startPos;
		private Vector3 endPos;
		
		private LightPillar next;
		
		private bool isInit;
		
		public void Init(Vector3 startPos, Vector3 endPos, LightPillar next)
		{
			this.startPos = startPos;
			this.endPos = endPos;
			this.next = next;
			
			isInit = true;
			
			if(audioSource != null)
				StartCoroutine(audioSource.FadeAudioSourceVolume(0f, 1f, 0.25f));
		}
		
		public void Fire()
		{
			if(!isInit)
			{
				WelviDex.Logger.Logger.Log("Hasn't been initialized. " + this);
				return;
			}
			
			StartCoroutine(Move(transform, startPos, endPos, 1f, () => 
			{
				if(next != null)
					next.Receive(this);

				if(audioSource != null)
					StartCoroutine(	this.Chain
						(
							audioSource.FadeAudioSourceVolume(1f, 0f, 0.25f),
							Extensions.Action(Pool)
						));
				else
					Pool();
			}
			));
		}

		private void Pool()
		{
			Singleton<ObjectPool>.Instance.PoolObject(gameObject);
		}
		
		/// <summary>
		/// Snaps t to the start, then on each end of frame lerps by elapsed time over
		/// transitionTime. Finally it sets the exact end and calls then if one was given.
		/// </summary>
		public static IEnumerator Move(Transform t, Vector3 startPosition, Vector3 endPosition, float transitionTime, System.Action then)
		{
			float enterTime = Time.time;
			float timeSinceStart = Time.time - enterTime;
			float percentage = timeSinceStart / transitionTime;
	
			t.position = startPosition;
	
			while(percentage < 1)
			{
				timeSinceStart = Time.time - enterTime;
				percentage = timeSinceStart / transitionTime;
	
				t.position = Vector3.Lerp(startPosition, endPosition, percentage);
	
				yield return new WaitForEndOfFrame();
			}
			
			t.position = endPosition;
			
	        if(then != null)
	            then();
		}
	}
}
