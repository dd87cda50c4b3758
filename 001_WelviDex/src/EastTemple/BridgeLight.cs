/*
 * Two seconds after Start, finds colliders within lightRange of the light and calls Show on each
 * BridgePiece found on them or their parents. A piece with several colliders in range is shown
 * once per collider.
 */
using System.Collections;
using UnityEngine;

namespace EastTemple
{
    public class BridgeLight : MonoBehaviour
    {
        [SerializeField]
        private float lightRange = 1;

        private IEnumerator Start()
        {
            yield return new WaitForSeconds(2);

            Collider[] colliders = Physics.OverlapSphere(transform.position, lightRange);
            for (int i = 0; i < colliders.Length; i++)
            {
                BridgePiece piece = colliders[i].GetComponentInParent<BridgePiece>();
                if (piece != null)
                {
                    piece.Show();
                }
            }
        }
    }
}
