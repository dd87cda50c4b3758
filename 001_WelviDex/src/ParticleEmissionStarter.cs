using UnityEngine;

public class ParticleEmissionStarter : MonoBehaviour
{
	[SerializeField]
	ParticleSystem ps;

	[SerializeField]
	bool playing;

	// Use this for initialization
	void Start () 
	{
		ps = GetComponent<ParticleSystem> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Mirrors the play state into a serialized field so it can be seen in the inspector.
		playing = ps.isPlaying;
	}

	public void ToggleParticleSystem()
	{
		Debug.Log("BAAAAJJJJJS");
		if (ps.isPlaying)
		{
			ps.Stop();
			Debug.Log("stoping");
		}
		else
		{
			ps.Play();
			Debug.Log("playing");
		}
	}
}
