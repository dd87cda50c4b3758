using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class MecanimHelperScript : MonoBehaviour
{
    private Animator animator;

    [SerializeField]
    private int amountOfLayers = 1;

    private List<float> layerAnimationNormalizedTime = new List<float>();

    // The globalized parameternames of the different layers (layerN+parameterName)
    private string[] paramNames;

    private void Start()
    {
        // find the animator component once in the start-function (not every update loop),
        animator = gameObject.GetComponent<Animator>();

        paramNames = new string[amountOfLayers];
        // find the parameter name for all layers beforehand.
        for (int i = 0; i < amountOfLayers; i++)
        {
            layerAnimationNormalizedTime.Add(0f);
            // The Animator needs float parameters named normalizedTime_0, normalizedTime_1 and so
            // on, one per layer.
            paramNames[i] = "normalizedTime_" + i;
        }
    }

    // checks all layers (amongst them the most recent AnimatorClips therein), recieves the normalized time and sets it always with a global parameter.
    // make sure these global parameters are set in the animator, and are member of at least one transitions.
   
    private void Update()
    {
        for (int i = 0; i < amountOfLayers; i++)
        {
            // Normalized time keeps growing on looping clips. For example, 2.25 means a quarter
            // into the third loop.
            layerAnimationNormalizedTime[i] = animator.GetCurrentAnimatorStateInfo(i).normalizedTime;
            animator.SetFloat(paramNames[i], layerAnimationNormalizedTime[i]);
        }
    }
}
