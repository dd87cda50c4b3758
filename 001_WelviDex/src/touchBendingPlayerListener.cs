/*
 * Measures how fast and in which direction this object's transform moves, exposing the results
 * through the properties. LateUpdate divides the position change by frame time and maxSpeed,
 * clamps it to 0..1, then eases playerSpeed toward it, rising twice as fast as it falls.
 */
using UnityEngine;

[AddComponentMenu("AFS/Touch Bending/Player Listener")]
public class touchBendingPlayerListener : MonoBehaviour {
	
	public float PlayerDampSpeed { get {return playerDampSpeed;} set{playerDampSpeed=value;}} 
	public float PlayerSpeed { get { return playerSpeed; } set { playerSpeed = value; } } 
	public Vector3 PlayerDirection { get { return playerDirection; } set { playerDirection = value; } } 
	public bool UpdatePlayerVars { get { return updatePlayerVars; } set { updatePlayerVars = value; } } 
	public float MaxSpeed { get { return maxSpeed; } set { maxSpeed = value; } } 
	
	[SerializeField]
	private float playerSpeed, maxSpeed=8; 
	[SerializeField]
	private Vector3 playerDirection;
	
	private Transform myTransform; 
	
	private Vector3 playerPosition, playerOldPosition;
	private float playerOldSpeed, playerNewSpeed;
	
	[SerializeField]
	private float  playerDampSpeed=0.75f; 
	[SerializeField]
	private bool updatePlayerVars=true; 
	
	void Awake () {
	
	
		myTransform = transform;
		
	}
	
	// Use this for initialization
	void Start () {
	playerPosition = transform.position;
	playerOldPosition = playerPosition;
	}
	
	// Update is called once per frame
	void LateUpdate () {
	
	if (Time.timeScale == 0) {
		return;
	}
		
	playerPosition = myTransform.position;
					
	// Example: 0.1 units in 0.02 s is 5 units/s, divided by maxSpeed 8 gives 0.625.
	playerNewSpeed = Mathf.Clamp01((playerPosition - playerOldPosition).magnitude/ TimeManager.GlobalDeltaTime/maxSpeed);
	
	
		// No movement over a zero delta time divides 0 by 0, so the previous sample is reused.
		if ( float.IsNaN(playerNewSpeed) ) {
		playerNewSpeed = playerOldSpeed;
		}

			
			// At 0.02 s, d is about 0.33, so with damp 0.75 the rise step is about 0.062.
			var d=  1 - Mathf.Exp( -20 * TimeManager.GlobalDeltaTime );
			var riseFactor =  0.25f*d;
			var fallFactor = 0.125f*d;
			
			if (playerNewSpeed<playerSpeed) {
			playerSpeed = Mathf.Lerp (playerSpeed, playerNewSpeed, fallFactor*playerDampSpeed);
			}
			else 
				{
				playerSpeed = Mathf.Lerp (playerSpeed, playerNewSpeed, riseFactor*playerDampSpeed);
				}

		// Skipping a zero move avoids normalizing a zero vector and keeps the last direction while
		// standing still.
		if (playerPosition != playerOldPosition) {
		playerDirection = Vector3.Normalize(playerPosition - playerOldPosition);  
		}
			
		playerOldSpeed = playerNewSpeed;
		playerOldPosition = playerPosition;
		
	}
	

}
