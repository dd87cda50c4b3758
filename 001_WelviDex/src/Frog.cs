/*
 * A frog animal that plays its audio group at random intervals until a Player enters its trigger.
 * The Player's entry fires the radiusTrigger animator trigger and stops the sound loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class Frog : Animal {
	[SerializeField] private string audioGroupName;
	[SerializeField] private float minDelay;
	[SerializeField] private float maxDelay;
	[SerializeField] private string radiusTrigger = "Jump";


	private Animator animator;
	private Coroutine soundRoutine;

	private Animator Animator{
		get{
			if(animator == null){
				animator = GetComponentInChildren<Animator>();
			}

			return animator;
		}
	}

	protected void Start(){
		soundRoutine = StartCoroutine(MakeSound());
	}

	/// <summary>
	/// Loops until it is stopped. With minDelay 2 and maxDelay 5, each sound plays 2 to 5 seconds
	/// after the previous one.
	/// </summary>
	private IEnumerator MakeSound(){
		while(true){
			yield return new WaitForSeconds(UnityEngine.Random.Range(minDelay, maxDelay));

			DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransformAndForget(audioGroupName, gameObject.transform);
		}
	}

	void OnTriggerEnter(Collider other){
		var player = other.GetComponent<Player>();

		if(player != null){
			Animator.SetTrigger(radiusTrigger);

			if(soundRoutine != null){
				StopCoroutine(soundRoutine);
			}
		}
	}
}
