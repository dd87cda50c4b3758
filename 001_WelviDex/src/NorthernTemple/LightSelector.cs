/*
 * Routes incoming light to one chosen branch instead of all of them. Input steps the choice and
 * turns the selector horizontally toward that branch, and input is ignored while the turn is
 * running.
 */
using System;
using WelviDex.Extensions;
using UnityEngine;

namespace NorthernTemple
{
	public class LightSelector : LightPillar
	{
		[SerializeField] private float[] yRotations;
		
		[SerializeField] private int maxIndex;
		[SerializeField] private int startIndex;
		
		private int currentIndex;
		
		private bool canRotate;
		
		private void Start()
		{
			currentIndex = startIndex;
			canRotate = true;
		}
		
		public override void Receive(LightBubble bubble)
		{
			received++;
			lastReceieve = Time.time;
			
			Send(GetPillar());
		}
		
		private LightPillar GetPillar()
		{
			return branches[currentIndex];
		}
		
		public void Input(IndexSliderEventArgs args)
		{
			if(!canRotate)
				return;
			
			// Steps by the input value and clamps the result to 0 through maxIndex. At index 2
			// with maxIndex 2, a step of +1 clamps back to 2 and changes nothing.
			int newIndex = Mathf.Clamp(currentIndex + args.Value, 0, maxIndex);
			
			if(newIndex == currentIndex) return;

			currentIndex = newIndex;
			RotateToIndex(currentIndex);
		}

		protected override void Send(LightPillar pillar)
		{
			GameObject go = Singleton<ObjectPool>.Instance.GetObjectForType(pooledObjectName, true);
			
			if(go == null)
				return;
			
			LightBubble bubble = go.GetOrAddComponent<LightBubble>();
			// Unlike the base class, this aims at the target's start point and neither checks
			// power nor records the send time.
			bubble.Init(StartPosition, pillar.StartPosition, pillar);
			
			bubble.Fire();
			
			sent++;
		}
		
		private void RotateToIndex(int index)
		{
	
			if(!Extensions.IndexIsValid(index, branches.Length))
			    throw new Exception("Branches and Y Rotations arrays have to be the same length!");
			
			canRotate = false;
			
			Vector3 lookAtDirection = (branches[index].StartPosition - transform.position).Horizontal().normalized;
			
			Quaternion lookAtRotation = Quaternion.LookRotation(lookAtDirection, Vector3.up);
						
			StartCoroutine(transform.Rotate(transform.rotation, lookAtRotation, 1f));
			
			// Input unlocks 0.1 seconds after the one-second turn ends.
			StartCoroutine(Extensions.DelayedAction(1.1f, () => { canRotate = true; }));
		}
	}
}
