/*
 * Gives bounds sized like the first child MeshRenderer's but centred on this object's own
 * position, refreshed on every read.
 */
using WelviDex.Extensions;
using UnityEngine;

public class BakedQuadtreeItem : MonoBehaviour
{
	[SerializeField][HideInInspector]
	private Bounds bounds;

	public Bounds Bounds
	{
		get
		{
			bounds = GetComponentInChildren<MeshRenderer>().bounds;
			return new Bounds(transform.position, bounds.size);
		}
	}
}
