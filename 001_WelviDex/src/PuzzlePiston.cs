/*
 * Moves an object back and forth between its start position and a destination while the player
 * stands in the trigger. It also fades the renderer from a faint colour to white when the player
 * enters, and back when they leave.
 */
using UnityEngine;
using System.Collections;

public class PuzzlePiston : MonoBehaviour 
{
	public GameObject Mover;
	public Vector3 moveDestination;
	public float speed = 5f;
	public Renderer renderer;

	bool forward = true;
	bool move;
	Vector3 moverStartPos;
	float progress = 0f;

	public Color Clear = new Color (1,1,1,0.2f);

	void Start () 
	{	
		moverStartPos = Mover.transform.position;
		
		if(renderer != null)
			renderer.material.SetColor ("_Color", Clear);
	}

	void Update () 
	{
		if(move)
		{
			if(forward)
			{
				progress += TimeManager.GlobalDeltaTime * speed;
			}
			else
			{
				progress -= TimeManager.GlobalDeltaTime * speed;
			}
		
			// Progress is not clamped, but Vector3.Lerp clamps it, so past 1 or below 0 the mover
			// rests at an end, where the position checks flip the direction.
			Mover.transform.position = Vector3.Lerp(moverStartPos, moveDestination, progress);
			
			if(Mover.transform.position == moveDestination)
			{
				forward = false;
			}
			else if(Mover.transform.position == moverStartPos)
			{
				forward = true;
			}
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			move = true;
			
			if(renderer != null)
				StartCoroutine(FadeMaterialColor(renderer.material, "_Color", renderer.material.GetColor("_Color"), Color.white, 0.5f));
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player")
		{
			move = false;
			
			if(renderer != null)
				StartCoroutine(FadeMaterialColor(renderer.material, "_Color", renderer.material.GetColor("_Color"), Clear, 0.5f));
		}
	}
	
	/// <summary>
	/// Sets start at once, lerps to end by elapsed time over transitionTime, then sets end exactly.
	/// The callers pass the current colour as start, so a fade can reverse partway through.
	/// </summary>
	public IEnumerator FadeMaterialColor(Material m, string propertyName, Color start, Color end, float transitionTime)
	{
		float enterTime = Time.time;
		float percentage = 0;

		m.SetColor(propertyName, start);
		
		while (percentage < 1)
		{
			float timeSinceStart = Time.time - enterTime;
			percentage = timeSinceStart / transitionTime;
			
			Color col = Color.Lerp(start, end, percentage);
			
			m.SetColor(propertyName, col);
			
			yield return new WaitForEndOfFrame();
		}
		
		m.SetColor(propertyName, end);
	}
}
