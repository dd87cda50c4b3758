/*
 * Moves the player through a short lantern activation. Start places four anchors around this
 * object and caches the lantern's resting local pose. UseLanternTrigger locks the player, moves
 * and turns them to the nearest anchor, swings the lantern into an activation pose and back, then
 * starts PlayFeedback. That coroutine drives animation layers, IK, animations and an emission
 * fade, and finally restores the player's saved permissions. All of these are coroutines on this
 * component that run side by side and time themselves from Time.time.
 */
#pragma warning disable 0168
using System.Collections;
using UnityEngine;

public class LanternActivatorTrigger : MonoBehaviour 
{
	/// <summary>
	/// Start fills this with the +x, -z, -x and +z anchors in that order, and FindClosestPoint
	/// reads it.
	/// </summary>
	GameObject[] anchors = new GameObject[4]; 
	
	GameObject playerAnchorW;
	GameObject playerAnchorN;
	GameObject playerAnchorE;
	GameObject playerAnchorS;
	
	public float playerAnchorDistance = 1.015f;
	public float lerpTime = 1f;
	
	Vector3 lanternOrgPos;
	Quaternion lanternOrgRot;
	Vector3 activationLanternOffset = new Vector3(0.058f, 0.2463f, 0.0515f);
	Quaternion activationLanternRotationOffset = Quaternion.Euler(1.8124f, 88.5388f, 186.1746f);
	
	Animator activatorAnim;
	
	void Start () 
	{	
		// Each anchor is placed in world space, turned to face this object and then parented,
		// which keeps its world pose. With a distance of 1.015 and this object at the origin, the
		// anchors land at (1.015,0,0), (0,0,-1.015), (-1.015,0,0) and (0,0,1.015).
		playerAnchorW = new GameObject("playerAnchorW");
		playerAnchorW.transform.position = transform.position - new Vector3(-playerAnchorDistance,0f,0f);
		playerAnchorW.transform.LookAt(transform.position);
		playerAnchorW.transform.parent = transform;
		anchors[0] = playerAnchorW;
		
		playerAnchorN = new GameObject("playerAnchorN");
		playerAnchorN.transform.position = transform.position - new Vector3(0f,0f, playerAnchorDistance);
		playerAnchorN.transform.LookAt(transform.position);
		playerAnchorN.transform.parent = transform;
		anchors[1] = playerAnchorN;
		
		playerAnchorE = new GameObject("playerAnchorE");
		playerAnchorE.transform.position = transform.position - new Vector3(playerAnchorDistance,0f,0f);
		playerAnchorE.transform.LookAt(transform.position);
		playerAnchorE.transform.parent = transform;
		anchors[2] = playerAnchorE;
		
		playerAnchorS = new GameObject("playerAnchorS");
		playerAnchorS.transform.position = transform.position - new Vector3(0f,0f, -playerAnchorDistance);
		playerAnchorS.transform.LookAt(transform.position);
		playerAnchorS.transform.parent = transform;
		anchors[3] = playerAnchorS;

		lanternOrgPos = Player.Instance.LanternWrapper.Lantern.transform.localPosition;
		lanternOrgRot = Player.Instance.LanternWrapper.Lantern.transform.localRotation;
		
		activatorAnim = GetComponentInChildren<Animator>();
	}
	
		public void UseLanternTrigger()
	{
		Player player = Player.Instance;
		
		//Save ChangeState level
		bool changeOfState = player.ChangeStateAllowed;
		// Together with the flag above, these saved values are what PlayFeedback restores, so the
		// player gets back their earlier permissions rather than all of them enabled.
		bool movement = player.MovementAllowed;
		bool jumping = player.JumpingAllowed;
		
		//Disallow ChangeState
		player.AllowChangeOfState(false);
		player.AllowMovement(false);
		player.AllowJump(false);
		
		GameObject moveTarget = FindClosestPoint(player.CachedTransform.position);
		
		//Lantern lerp/rotation
		StartCoroutine(BlendPosition(player.LanternWrapper.Lantern.gameObject, activationLanternOffset, 0.4f,0f));
		StartCoroutine(BlendRotation(player.LanternWrapper.Lantern.gameObject, activationLanternRotationOffset, 0.4f,0f));
		// These two wait 4 seconds and then blend the lantern back to the pose cached in Start;
		// each pair of blends takes 0.4 seconds.
		StartCoroutine(BlendPosition(player.LanternWrapper.Lantern.gameObject, lanternOrgPos, 0.4f,4f));
		StartCoroutine(BlendRotation(player.LanternWrapper.Lantern.gameObject, lanternOrgRot, 0.4f,4f));

		
		//Position lerp/rotation
		StartCoroutine(LerpPlayerPosition(player.gameObject, moveTarget, lerpTime));
		StartCoroutine(LerpPlayerRotation(player.gameObject, moveTarget, lerpTime));

		float delay = 0f;
		
		//Lantern enable
		if(!player.LanternWrapper.IsShowing)
		{
			player.LanternWrapper.Show();		
			// Gives a newly shown lantern one second before the feedback starts.
			delay = 1f;
		}

		//Play animation/Mecanim blending/Lantern animation
		StartCoroutine (PlayFeedback(player, delay, changeOfState, movement, jumping));
	}
	
	#region Position lerping/Rotation
	/// <summary>
	/// Returns the anchor nearest the given position; because the comparison is strict, a tie goes
	/// to the earlier anchor.
	/// </summary>
	GameObject FindClosestPoint(Vector3 position)
	{
		float dist = Mathf.Infinity;
		GameObject moveTarget = new GameObject();
		
		for(int i = 0; i < anchors.Length; i++)
		{
			if (Vector3.Distance(position, anchors[i].transform.position) < dist)
			{
				dist = Vector3.Distance(position, anchors[i].transform.position);
				moveTarget = anchors[i];
			}
		}
		return moveTarget;
	}
	
	/// <summary>
	/// Eases the player to the anchor over lerpSpeed seconds. The anchor is first raised to 0.85
	/// above this object, and that height stays on the anchor.
	/// </summary>
	IEnumerator LerpPlayerPosition(GameObject player, GameObject targetPoint, float lerpSpeed)
	{	
		float enterTime = Time.time;
		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / lerpSpeed;
		Vector3 tempPos = targetPoint.transform.position;
		tempPos.y = transform.position.y + 0.85f;
		targetPoint.transform.position = tempPos;
		Vector3 enterPos = player.transform.position;
		
		while (percentage < 1)
		{	
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / lerpSpeed;
			
			// Percentage is elapsed time over duration: with lerpTime 1, half a second in gives
			// 0.5, which is passed through Sinerp before the lerp.
			player.transform.position = Vector3.Lerp(enterPos, targetPoint.transform.position, Mathfx.Sinerp(0f,1f,percentage));
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Turns the player to the anchor's rotation, which faces this object, linearly in time over
	/// lerpSpeed seconds.
	/// </summary>
	IEnumerator LerpPlayerRotation(GameObject player, GameObject targetRotation, float lerpSpeed)
	{	
		Quaternion enterRot = player.transform.rotation;
				
		float enterTime = Time.time;
		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / lerpSpeed;
		
		while (percentage < 1)
		{	
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / lerpSpeed;
			
			player.transform.rotation = Quaternion.Slerp(enterRot, targetRotation.transform.rotation, percentage);

			yield return new WaitForEndOfFrame();
		}
	}
	
	IEnumerator BlendPosition(GameObject objectToBlend, Vector3 goalPosition, float blendTime, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		float enterTime = Time.time;
		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / blendTime;
		Vector3 startPosition = objectToBlend.transform.localPosition;
		
		while (percentage < 1)
		{
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / blendTime;
			
			// Vector3.Slerp treats both offsets as vectors from the parent's origin, so the
			// lantern's path arcs and its distance is blended rather than following a straight
			// line.
			Vector3 currentPosition = Vector3.Slerp(startPosition, goalPosition, percentage);
			
			objectToBlend.transform.localPosition = currentPosition;
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// Uses the same timing as BlendPosition, but for local rotation. The start is read after the
	/// delay, so the 4-second return picks up where the first blend ended.
	/// </summary>
	IEnumerator  BlendRotation(GameObject objectToBlend, Quaternion goalPosition, float blendTime, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		float enterTime = Time.time;
		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / blendTime;
		Quaternion startPosition = objectToBlend.transform.localRotation;
		
		while (percentage < 1)
		{
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / blendTime;
			
			Quaternion currentRotation = Quaternion.Slerp(startPosition, goalPosition, percentage);
			
			objectToBlend.transform.localRotation = currentRotation;
			
			yield return new WaitForEndOfFrame();
		}
	}
	#endregion
	
	/// <summary>
	/// Runs the feedback timeline after delay. Layers and IK blend at once, the emission fade
	/// starts 1.7 seconds later, the activator animation follows 1 second after that, and
	/// permissions return 2 seconds later, 4.7 seconds in all.
	/// </summary>
	IEnumerator PlayFeedback(Player player, float delay, bool changeOfState, bool movement, bool jumping)
	{
		yield return new WaitForSeconds(delay);
		
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 0f, 1f, 0.4f,0f);
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_EQUIPLANTERN, 1f, 0f, 0.4f,0f);
		// Reverses the layer and IK blends 3.2 seconds from here, while this coroutine is still
		// waiting.
		StartCoroutine(BlendPlayerBack(player, 3.2f));
		
		IKUtility.BlendEffectorWeightLocked(gameObject, player.IkContainer.Ik.solver.rightHandEffector, 0.6f, 0.0f, 0.5f, 0f, true, 1.5f);
		IKUtility.BlendChainWeightLocked(gameObject, player.IkContainer.Ik.solver.rightArmChain, 1f, 0.0f, 0.5f, 0f);
		
		player.LanternWrapper.Lantern.AnimatorReference.Play("Activate");
		player.HumanFormSet.AnimatorReference.Play("Activate", Player.ANIMLAYER_HUMAN_FULLBODY);
		
		yield return new WaitForSeconds(1.7f);
		
		// Renderer.materials returns this renderer's own material instances; the fade uses the
		// third one, so the renderer needs at least three.
		Material[] activatorMaterials = GetComponentInChildren<Renderer>().materials;
		StartCoroutine(FadeColor(activatorMaterials[2], 1f, 0f));
		
		yield return new WaitForSeconds(1f);
		
		activatorAnim.Play("Activate");
		
		yield return new WaitForSeconds(2f);
		
		//Enable ChangeState
		player.AllowChangeOfState(changeOfState);
		player.AllowMovement(movement);
		player.AllowJump(jumping);
	}
	
	/// <summary>
	/// Drives _Emission from black to white over blendTime seconds, and always starts at black
	/// whatever the current value is.
	/// </summary>
	IEnumerator FadeColor(Material material, float blendTime, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		float enterTime = Time.time;
		float timeSinceStart = Time.time - enterTime;
		float percentage = timeSinceStart / blendTime;

		Color startColor = Color.black;
		
		while (percentage < 1)
		{
			timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / blendTime;
			
			Color currentColor = Color.Lerp(startColor, Color.white, percentage);
			
			material.SetColor("_Emission", currentColor);
			
			yield return new WaitForEndOfFrame();
		}
	}
	
	/// <summary>
	/// After delay seconds, runs the same layer and IK blends as PlayFeedback with start and end
	/// weights swapped.
	/// </summary>
	IEnumerator BlendPlayerBack(Player player, float delay)
	{
		yield return new WaitForSeconds(delay);
		
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 1f, 0f, 0.4f, 0f);
		MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_EQUIPLANTERN, 0f, 1f, 0.4f, 0f);

		IKUtility.BlendEffectorWeightLocked(gameObject, player.IkContainer.Ik.solver.rightHandEffector, 0f, 0.6f, 0.4f, 0f, true, 1.5f);
		IKUtility.BlendChainWeightLocked(gameObject, player.IkContainer.Ik.solver.rightArmChain, 0f, 1f, 0.4f, 0f);
	}
}
