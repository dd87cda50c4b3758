/*
 * While the static Enabled flag is on, each frame looks for the tree that FoliageQuadTree
 * registered until it finds it. It then creates one QuadTreeProcessor with this object's radius.
 * From then on it passes this object's position to the processor and signals a fetch every frame.
 * On destroy it joins the processor's thread.
 */
using WelviDex.Logger;
using UnityEngine;
using UnityThreading;

public class FoliageQuadTreeProximityLoader : MonoBehaviour
{
	/// <summary>
	/// Static, so one switch pauses every loader at once.
	/// </summary>
	private static bool enabled = true;

	[SerializeField]
	private float size;

	private Transform cachedTransform;

	private QuadTreeProcessor<QuadTreeFoliage> processor;

	public static bool Enabled
	{
		get
		{
			return enabled;
		}
		set
		{
			enabled = value;
		}
	}

	public Transform CachedTransform
	{
		get
		{
			if (cachedTransform == null)
			{
				cachedTransform = transform;
			}
			return cachedTransform;
		}
	}

	private QuadTree<QuadTreeFoliage> FoliageQuadTree
	{
		get;
		set;
	}

	private void Awake()
	{
		// Cache the transform as transform lookups are expensive.
		cachedTransform = transform;
	}

	private void OnDestroy()
	{
		Cleanup();
	}

	private void Cleanup()
	{
		if (processor != null)
		{
			WelviDex.Logger.Logger.Log("Joining QTree processor");
			processor.Join();
		}
	}

	private void Update()
	{
		if (!Enabled)
		{
			return;
		}

		// The lookup is retried each frame because the tree only appears once
		// FoliageQuadTree.Start has run.
		if (FoliageQuadTree == null)
		{
			TryFindQuadTree();
		}
		else
		{
			processor.PlayerPosition = CachedTransform.position;
			processor.StartFetch();
		}
	}

	private void TryFindQuadTree()
	{
		FoliageQuadTree = QuadTreeLocator.Find<QuadTreeFoliage>(typeof(FoliageQuadTree));
		if (FoliageQuadTree != null)
		{
			processor = new QuadTreeProcessor<QuadTreeFoliage>(FoliageQuadTree, size);
			WelviDex.Logger.Logger.Log("Created QTree processor");
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(CachedTransform.position, size);
	}
}
