/*
 * Turns a chain of transforms into a trailing tail at Start. Every node after the first is
 * unparented and given a TailNode that follows the node before it at a fixed offset, using the
 * shared NodeSettings. The first node stays in place as the anchor.
 */
using UnityEngine;

public class TailController : MonoBehaviour
{
    [System.Serializable]public class NodeSettings
    {
        [SerializeField]
        private float translationStiffness = 50f;
        public float TranslationStiffness { get { return translationStiffness; } }

        [SerializeField]
        private float orientationStiffness = 3f;
        public float OrientationStiffness { get { return orientationStiffness; } }
        
    }

    public Transform[] tailNodes;
    public NodeSettings nodeSettings;
    public bool persistant;

    void Start()
    {
        if (tailNodes != null && tailNodes.Length > 0)
        {
            Vector3 previousPosition = tailNodes[0].position;

            for (int i = 0; i < tailNodes.Length; i++)
            {

                Vector3 currentPosition = tailNodes[i].position;
                Debug.DrawRay(currentPosition, Vector3.up, Color.red, 10);

                if (i != 0)
                {
                    Debug.DrawLine(currentPosition, previousPosition, Color.red, 10);

                    TailNode node = tailNodes[i].gameObject.AddComponent<TailNode>();
                    node.controller = this;
                    node.transform.parent = null;

                    node.pNode = tailNodes[i - 1];
                    // The offset is the direction to this node in the previous node's local space,
                    // scaled to their world distance. For example, nodes 0.5 apart give an offset
                    // of length 0.5, which TailNode rotates back into world space each frame.
                    node.pNodeOffset = tailNodes[i - 1].InverseTransformPoint(currentPosition).normalized * (previousPosition - currentPosition).magnitude;

                    if (persistant)
                    {
                        DontDestroyOnLoad(tailNodes[i].gameObject);
                        tailNodes[i].gameObject.AddComponent<CleanupObject>();
                    }
                }

                previousPosition = currentPosition;

            }
        }
    }
   
}
