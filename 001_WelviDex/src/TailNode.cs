/*
 * Makes this node trail pNode in LateUpdate. Its position smooth-damps toward the point at
 * pNodeOffset in pNode's frame, and its rotation lerps toward pNode's rotation; without pNode it
 * does nothing.
 */
using UnityEngine;

public class TailNode : MonoBehaviour
{
    public TailController.NodeSettings nodeSettings;

    public TailController controller;
    public Transform pNode;
    public Vector3 pNodeOffset;
    private Vector3 targetPosition;
    private Vector3 smoothDampeningVelocity = Vector3.zero;

    
    void Start()
    {
        if (pNode)
        {
            nodeSettings = controller.nodeSettings;
            targetPosition = transform.position;
        }
    }
    void LateUpdate()
    {
        if (pNode == null) { return; }

        targetPosition = pNode.transform.position + pNode.transform.TransformDirection(pNodeOffset);

        // Smooth time grows with stiffness: at 60 fps a stiffness of 50 gives about 0.83 s, so
        // higher values trail more loosely.
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref smoothDampeningVelocity, TimeManager.GlobalDeltaTime * nodeSettings.TranslationStiffness);

        Quaternion targetRotation = pNode.transform.rotation;
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, TimeManager.GlobalDeltaTime * nodeSettings.OrientationStiffness);

    }
}
