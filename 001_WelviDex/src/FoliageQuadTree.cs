/*
 * Builds a quad tree of foliage at Start over a flat area of size.x by size.y centred on this
 * object. It registers the tree under this component's type so loaders can find it. Entries from a
 * FoliageQuadTreeInformation asset become QuadTreeFoliage items; without an asset the tree starts
 * empty. In the editor it draws the area, the tree's nodes while playing, coloured by whether they
 * are active, and the baked foliage bounds.
 */
using System.Collections.Generic;
using System.Linq;
using WelviDex.Logger;
using MovementEffects;
using UnityEngine;
using UnityThreading;

/// <summary>
/// Serializable record of one baked foliage placement: prefab name, world bounds, rotation and
/// scale.
/// </summary>
[System.Serializable]
public struct FoliageObject
{
	[SerializeField]
	private Bounds bounds;
	[SerializeField]
	private Quaternion rotation;
	[SerializeField]
	private Vector3 scale;
	[SerializeField]
	private string prefabName;

	public FoliageObject(string prefabName, Bounds bounds, Quaternion rotation, Vector3 scale)
	{
		this.prefabName = prefabName;
		this.bounds = bounds;
		this.rotation = rotation;
		this.scale = scale;
	}

	public string PrefabName
	{
		get
		{
			return prefabName;
		}
	}

	public Bounds Bounds
	{
		get
		{
			return bounds;
		}
	}

	public Quaternion Rotation
	{
		get
		{
			return rotation;
		}
	}

	public Vector3 Scale
	{
		get
		{
			return scale;
		}
	}
}

public class FoliageQuadTree : MonoBehaviour
{
	[SerializeField]
	private FoliageQuadTreeInformation dataFile;
	[SerializeField]
	private Vector2 size;
	[SerializeField]
	private int maxLevels;
	[SerializeField]
	private int maxObjects;

	/// <summary>
	/// The underlying quad tree.
	/// </summary>
	public QuadTree<QuadTreeFoliage> quadTree;

	/// <summary>
	/// Height is zero, so size (200, 100) gives bounds 200 wide on x and 100 deep on z.
	/// </summary>
	private Bounds Bounds
	{
		get
		{
			return new Bounds(transform.position, new Vector3(size.x, 0, size.y));
		}
	}

	private void Start()
	{
		if (dataFile != null)
		{
			var objects = new List<QuadTreeFoliage>(dataFile.foliages.Count);
			objects.AddRange(dataFile.foliages.Select(foliage => new QuadTreeFoliage(foliage.Bounds, foliage.PrefabName, foliage.Rotation, foliage.Scale)));

			quadTree = new QuadTree<QuadTreeFoliage>(Bounds, maxLevels, maxObjects, objects);
		}
		else
		{
			quadTree = new QuadTree<QuadTreeFoliage>(Bounds, maxLevels, maxObjects);
		}

		// FoliageQuadTreeProximityLoader finds the tree by this same type key.
		QuadTreeLocator.Register(GetType(), quadTree);
	}

	private void OnDrawGizmos()
	{
		Gizmos.DrawWireCube(Bounds.center, Bounds.size);

		if (Application.isPlaying && quadTree != null)
		{
			Gizmos.color = Colors.Alpha(Color.white, 0.25f);

			var nodes = quadTree.GetAllNodes();
			foreach (var node in nodes)
			{
				if (node.Active)
				{
					Gizmos.color = Colors.SpringGreen;
				}
				else
				{
					Gizmos.color = Colors.SlateGray;
				}

				Gizmos.DrawWireCube(node.Bounds.center, node.Bounds.size);
			}
		}

		Gizmos.color = Color.white;

		if (dataFile != null)
		{
			Gizmos.color = Colors.Alpha(Color.white, 0.5f);
			foreach (var tree in dataFile.foliages)
			{
				Gizmos.DrawWireCube(tree.Bounds.center, tree.Bounds.size);
			}
		}

		Gizmos.color = Color.white;
	}
}
