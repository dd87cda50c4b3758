using UnityEngine;

public class PillarRotator : MonoBehaviour
{
	public Vector3 newRotation;
	Quaternion startRotation;
	Vector3 endRotation;
	
	public float speed = 1.0f;
	public float timer;	
	public float value;
	
	public bool rotate;
	public bool forward;

	// Use this for initialization
	void Start () 
	{
		startRotation = transform.rotation;
		// The end angle is the start angle plus the offset in Euler degrees. For example, y of 30
		// plus 90 gives 120.
		endRotation = startRotation.eulerAngles + newRotation;
	}

	// Update is called once per frame
	void Update () 
	{
		if (rotate)
		{	
			if (forward)
			{
				timer += TimeManager.GlobalDeltaTime * speed;
				transform.rotation = Quaternion.Lerp(startRotation, Quaternion.Euler(endRotation), timer);			

				// The rotation stops when the rounded y angle matches the target or the lerp has
				// finished. The timer resets for the next move.
				if (timer >= 1.0f || Mathf.Round(transform.rotation.eulerAngles.y) == endRotation.y)
				{
					timer = 0.0f;
					rotate = false;
				}
			}
			else
			{	
				transform.rotation = Quaternion.Lerp(Quaternion.Euler(endRotation), startRotation, timer);		

				timer += TimeManager.GlobalDeltaTime * speed;		

				if (timer >= 1.0f || Mathf.Round(transform.rotation.eulerAngles.y) == startRotation.eulerAngles.y)
				{
					timer = 0.0f;
					rotate = false;
				}
			}
		}
	}

	public void Input (IndexSliderEventArgs args)
	{
		value = args.Value;

		// -1 only starts a forward move from the start pose, and 1 only starts a move back from
		// the end pose.
		if (args.Value == -1)
		{
			if (rotate == false && forward == false)
			{				
				forward = true;
				rotate = true;
			}
		}
		else if (args.Value == 1)
		{
			if (rotate == false && forward == true)
			{
				forward = false;
				rotate = true;
			}
		}
	}
}
