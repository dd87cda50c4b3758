using UnityEngine;

/// <summary>
/// Re-enables the Animator every frame whenever anything disables it.
/// </summary>
public class AnimatorReactivator : MonoBehaviour
{
	Animator anim;
	// Use this for initialization
	void Start () 
	{
		this.anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!this.anim.enabled)
		{
			this.anim.enabled = true;
		}
	}
}
