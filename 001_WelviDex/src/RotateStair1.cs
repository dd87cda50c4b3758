/*
 * Rotates this object by a ValueSliderEventArgs value scaled per axis by the rotSpeed fields. With
 * setValue false, each event adds that rotation to the current one. With setValue true, the
 * rotation becomes the start rotation plus it.
 */
using UnityEngine;

public class RotateStair1 : MonoBehaviour
{
	public bool setValue ;
    public float rotSpeedX = 1f;
    public float rotSpeedY = 1f;
    public float rotSpeedZ = 1f;

    Vector3 orgRotVector ; 
	void Start ()
    {
        orgRotVector = transform.rotation.eulerAngles;
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
    public void OnInteracted(ValueSliderEventArgs args)
    { 
        if (setValue == false)
        {
            transform.Rotate(new Vector3(args.Value * rotSpeedX, args.Value * rotSpeedY, args.Value * rotSpeedZ));
        }
        else if(setValue == true)
        {
            transform.rotation = Quaternion.Euler(orgRotVector + new Vector3(args.Value * rotSpeedX, args.Value * rotSpeedY, args.Value * rotSpeedZ));
        }
       
    }

}
