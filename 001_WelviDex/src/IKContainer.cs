/*
 * Bundles a FinalIK full-body biped solver and its grounder as one serializable,
 * inspector-assignable pair.
 */
using UnityEngine;

[System.Serializable]
public class IKContainer
{
	public RootMotion.FinalIK.FullBodyBipedIK Ik
	{
		get { return ik; }
		set { ik = value; }
	}

	public RootMotion.FinalIK.Grounder Grounder
	{
		get { return grounder; }
        set { grounder = value; }
	}

	[SerializeField]
	RootMotion.FinalIK.FullBodyBipedIK ik;

	[SerializeField]
	RootMotion.FinalIK.Grounder grounder;
}
