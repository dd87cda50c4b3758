using UnityEngine;

public class ChangeMaterial : MonoBehaviour 
{
	public Renderer rend;
	
	public Material newMaterial;

	// Use this for initialization
	void Start () 
	{	
		// Replaces any renderer set in the inspector with this object's own renderer.
		rend = GetComponent<Renderer> ();
		rend.enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{			
	}

	public void ChangeMat ()
	{
		// Swaps the shared material, so no per-renderer material copy is made.
		rend.sharedMaterial = newMaterial;
	}
}
