/*
 * Works out whether the camera and the player are inside a cloud volume by counting trigger
 * overlaps with named sensor colliders, and drives two particle systems from that. OnTriggerEnter
 * and OnTriggerExit raise and lower one counter per sensor name and adjust cameraInCloud and
 * playerInCloud. Update clears those flags once their sensors are out, and times how long both are
 * inside. Past 0.15 seconds the main particles play, and they stop when the camera count drops to
 * zero on exit.
 */
using UnityEngine;
using InControl;
using XInputDotNetPure;

public class CloudTrigger : MonoBehaviour {
	
	public GameObject MainCamera;
	public GameObject Particles;
	public GameObject EnterParticles;
	/// <summary>
	/// Overlap counts per camera sensor, matched by collider name, so several colliders with the
	/// same name stack.
	/// </summary>
	private int CameraEffectSensor_R;
	private int CameraEffectSensor_L;
	private int CameraEffectSensor_T;
	private int CameraEffectSensor_B;
	private int CameraEffectSensor_F;
	private int PlayerSensor_L;
	private int PlayerSensor_R;
	private int cameraInCloud;
	private int playerInCloud;
	
	private float timer;
	private bool particles;
	

    void Start () 
	{
		timer = 0;
		cameraInCloud = 0;
		playerInCloud = 0;
		PlayerSensor_L = 0;
		PlayerSensor_R = 0;
    }


		
	void Update ()
	{	



		if (PlayerSensor_L <= 0 && PlayerSensor_R <= 0) {
			playerInCloud = 0;
		}



		// The timer grows only on frames where both camera and player count as inside; any other
		// frame restarts it from zero.
		if (cameraInCloud >= 1 && playerInCloud >= 1) {
			timer += TimeManager.GlobalDeltaTime;
		} else {
			timer = 0;
		}



		if (CameraEffectSensor_R <= 0 && CameraEffectSensor_L <= 0 && CameraEffectSensor_T <= 0 && CameraEffectSensor_B <= 0 && CameraEffectSensor_F <= 0) 
		{
			cameraInCloud = 0;
		}
		
		if (CameraEffectSensor_R >= 1 && CameraEffectSensor_L >= 1 && CameraEffectSensor_T >= 1 && CameraEffectSensor_B >= 1 && CameraEffectSensor_F >= 1 && cameraInCloud <= 0) 
		{
			cameraInCloud++;
		}
		
		if (cameraInCloud == 0)
		{
		}
		
 		
		if (timer > 0.15f)	
		{
			Particles.GetComponent<ParticleSystem>().Play();
		}
	}
	
	void OnTriggerEnter (Collider other)
	 {
		
		if(other.name == "CameraEffectSensor_R")
		{
			CameraEffectSensor_R++;
		}
		
		if(other.name == "CameraEffectSensor_L")
		{
			CameraEffectSensor_L++;
		}

		if(other.name == "CameraEffectSensor_T")
		{
			CameraEffectSensor_T++;
		}

		if(other.name == "CameraEffectSensor_B")
		{
			CameraEffectSensor_B++;
		}

		if(other.name == "CameraEffectSensor_F")
		{
			CameraEffectSensor_F++;
		}
		
		// This runs on every enter, not only the one that completes the set, so each further
		// sensor entry while all five overlap raises cameraInCloud again.
		if (CameraEffectSensor_R > 0 && CameraEffectSensor_L > 0 && CameraEffectSensor_T > 0 && CameraEffectSensor_B > 0 && CameraEffectSensor_F > 0)
		{
			cameraInCloud++;
		}
		
		if(other.name == "PlayerSensor_L")
		{
			PlayerSensor_L++;
		}		
		
		if(other.name == "PlayerSensor_R")
		{
			PlayerSensor_R++;
		}

		if(PlayerSensor_L > 0 && PlayerSensor_R > 0)
		{
			playerInCloud ++;
			// Only the first entry with both player sensors inside plays the entry effect: it is
			// placed at the player with a 180° yaw, played, then unparented so it no longer
			// follows the player.
			if (playerInCloud <= 1)
			{
				EnterParticles.transform.parent = GameObject.Find("_Player").transform;
				EnterParticles.transform.localPosition = new Vector3(0,0,0);
				EnterParticles.transform.localRotation = Quaternion.Euler(new Vector3(0,180,0));
				EnterParticles.GetComponent<ParticleSystem>().Play();
				EnterParticles.transform.parent = null;
			}
		}

	 }



	void OnTriggerExit (Collider other) 
	{
		bool cameraWasInside = CameraEffectSensor_R > 0 && CameraEffectSensor_L > 0 && CameraEffectSensor_T > 0 && CameraEffectSensor_B > 0 && CameraEffectSensor_F > 0;
		if(other.name == "CameraEffectSensor_R")
		{
			CameraEffectSensor_R--;
		}
		
		if(other.name == "CameraEffectSensor_L")
		{
			CameraEffectSensor_L--;
		}

		if(other.name == "CameraEffectSensor_T")
		{
			CameraEffectSensor_T--;
		}

		if(other.name == "CameraEffectSensor_B")
		{
			CameraEffectSensor_B--;
		}

		if(other.name == "CameraEffectSensor_F")
		{
			CameraEffectSensor_F--;
		}
		
		
		if(other.name == "PlayerSensor_L")
		{
			PlayerSensor_L--;
		}		
		
		if(other.name == "PlayerSensor_R")
		{
			PlayerSensor_R--;
		}

		// Uses the state from before the decrements, so this fires for every exit while every
		// camera sensor had at least one overlap.
		if (cameraWasInside)
		{
			cameraInCloud--;
			if (cameraInCloud <= 0)
			{
				Particles.GetComponent<ParticleSystem>().Stop();
				cameraInCloud = 0;
			}
		}
		if(PlayerSensor_L > 0 && PlayerSensor_R > 0)
		{
			playerInCloud --;
		}

	}
}
