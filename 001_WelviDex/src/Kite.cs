/*
 * Keeps a rope's two end transforms attached to a kite and a ground point, and starts the kite's
 * idle animation at a random phase when its world piece activates.
 */
using UnityEngine;

public class Kite : MonoBehaviour, IActivateWorldReceiver
{
    [Header("Animation")]
    [SerializeField]
    private Animator animator;
    
    [SerializeField]
    private string idleState;
    
    [Header("Rope Setup")]
    [SerializeField]
    private Transform kiteJoint;

    [SerializeField]
    private Vector3 kiteJointOffset;

    [SerializeField]
    private DynamicPoint groundPoint;

    [Header("Rope Joints")]
    [SerializeField]
    private Transform ropeJointKite;

    [SerializeField]
    private Transform ropeJointGround;

    public void Activate(WorldPiece piece)
    {
        if (this.animator != null)
        {
            // A random normalized start time between 0 and 1 puts kites that activate together out
            // of step.
            this.animator.Play(this.idleState, 0, Random.Range(0f, 1f));
        }
    }

    /// <summary>
    /// Runs after animation has moved the kite this frame, so the rope end follows the posed joint.
    /// </summary>
    private void LateUpdate()
    {
        this.UpdateJointPositions();
    }

    private void UpdateJointPositions()
    {
        if (this.kiteJoint == null || this.ropeJointGround == null || this.ropeJointKite == null)
        {
            return;
        }

        // The offset is added in world space and does not turn with the joint.
        this.ropeJointKite.position = this.kiteJoint.position + this.kiteJointOffset;
        this.ropeJointGround.position = this.groundPoint.GetPoint();
    }
}
