using System.Collections.Generic;
using System.Threading;
using WelviDex.Logger;
using UnityEngine;
using UnityThreading;

/// <summary>
/// The processor that invokes the operations on the quad tree.
/// </summary>
/// <typeparam name="T">The quad tree type.</typeparam>
public class QuadTreeProcessor<T> where T : IQuadTreeObject
{
	/// <summary>
	/// Wait in milliseconds per poll, so the thread checks for stop roughly every 16 ms when idle.
	/// </summary>
	private const int POLLING_RATE = 16;

	/// <summary>
	/// Seconds to wait for the worker to finish on Join before it is aborted.
	/// </summary>
	private const int MAX_ABORT_WAIT = 5;

	private readonly object lockObject;

	private readonly float size;

	private readonly QuadTree<T> quadTree;

	private readonly List<Node<T>> activeNodes;

	private readonly UnityThreading.ActionThread thread;

	private readonly AutoResetEvent fetchEvent;

	public QuadTreeProcessor(QuadTree<T> quadTree, float size)
	{
		lockObject = new object();

		this.quadTree = quadTree;
		this.size = size;

		activeNodes = new List<Node<T>>();
		fetchEvent = new AutoResetEvent(false);

		// The worker starts at once and idles until StartFetch signals it.
		thread = UnityThreadHelper.CreateThread(() => UpdateTree(), false);

		thread.Start();
	}

	public Vector3 PlayerPosition
	{
		get;
		set;
	}

	/// <summary>
	/// Will start updating the quad tree.
	/// </summary>
	public void StartFetch()
	{
		fetchEvent.Set();
	}

	private void UpdateTree()
	{
		while (true)
		{
			if (thread.ShouldStop)
			{
				break;
			}

			bool gotFetch = false;
			try
			{
				// The auto-reset event clears on wake, so many StartFetch calls between walks
				// cause only one walk.
				gotFetch = fetchEvent.WaitOne(POLLING_RATE);
			}
			catch (AbandonedMutexException) { }

			if (gotFetch)
			{
				WalkQuadTree();
			}
		}
	}

	private void WalkQuadTree()
	{
		// Quickly lock and pull all nodes that we should search in
		List<Node<T>> nodes;
		lock (lockObject)
		{
			// PlayerPosition is set from the main thread without this lock, so it can change
			// between the two reads in one walk.
			nodes = quadTree.RetrieveNodesSpherical(PlayerPosition, size);
		}

		// For each node, spawn their objects
		for (int i = 0; i < nodes.Count; ++i)
		{
			var node = nodes[i];
			ActivateNode(node);
		}

		// Lock again and determine if we need to inactivate any nodes
		lock (lockObject)
		{
			// Walking backwards keeps earlier indices valid when InactivateNode removes by index.
			for (int i = activeNodes.Count - 1; i >= 0; --i)
			{
				var activeNode = activeNodes[i];
				if (!QuadtreeUtility.Intersects(PlayerPosition, size, activeNode.Bounds))
				{
					InactivateNode(activeNode, i);
				}
			}
		}
	}

	public void Join()
	{
		// Wakes the worker so it reaches the stop check without waiting for a poll timeout.
		fetchEvent.Set();
		thread.AbortWaitForSeconds(MAX_ABORT_WAIT);
	}

	private void ActivateNode(Node<T> node)
	{
		// Already active nodes are skipped, so a node is never added to the active list twice.
		if (node.Active)
		{
			return;
		}

		node.Active = true;

		lock (activeNodes)
		{
			activeNodes.Add(node);
		}
	}

	private void InactivateNode(Node<T> node, int index)
	{
		if (!node.Active)
		{
			return;
		}

		node.Active = false;

		lock (activeNodes)
		{
			// The index must be the node's position in activeNodes, as passed by the reverse loop.
			activeNodes.RemoveAt(index);
		}

	}
}
