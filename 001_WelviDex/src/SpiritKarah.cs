/*
 * Moves a guide along a spline walker and stops it for NPC dialogue. When the walker reaches a
 * control point listed in nodeNpcs, the guide subscribes to that NPC's finished-speaking event and
 * marks itself as waiting. When the NPC finishes, it unsubscribes and resumes the walker. While
 * not waiting, a player inside the trigger restarts an idle walker, and any LightPoint the guide
 * touches gets lit.
 */
using System;
using UnityEngine;

public class SpiritKarah : MonoBehaviour {

		[SerializeField] private BezierControlPointWalker walker;

    [Serializable]
    public class NodeConnectedNPC {
		[SerializeField] private AbstractNPC npc; 
		[SerializeField] private int node; 

		public AbstractNPC Npc { get {
			return npc;
		} }
		public int Node { get {
			return node;
		} }
	}

	[SerializeField] private NodeConnectedNPC[] nodeNpcs;

	private bool waitingForNPC;

    private void Awake() {
		if(walker != null) {
            walker.OnReachedControlPoint += OnReachedPoint;
        }
    }

	private void OnReachedPoint(int nodeIndex) {
		for(int i = 0; i < nodeNpcs.Length; i++) {
			NodeConnectedNPC nodeNpc = nodeNpcs[i];
			if (nodeNpc.Npc == null) {
				continue;
			}
			int node = nodeNpc.Node;
			if(nodeIndex == node) {
				waitingForNPC = true;
				nodeNpc.Npc.OnFinishedSpeaking += OnNPCFinishedSpeaking;
			}
		}
    }

	private void OnNPCFinishedSpeaking(AbstractNPC npc) {
		// Unsubscribing first stops a later conversation with the same NPC from resuming the
		// walker again.
		npc.OnFinishedSpeaking -= OnNPCFinishedSpeaking;
		waitingForNPC = false;
		walker.Play();
	}

    private void OnTriggerEnter(Collider other) {
        LightPoint lp = other.GetComponent<LightPoint>();

        if(lp != null) {
            lp.Light();
        }

		Player p = other.GetComponent<Player>();
		if (p != null && !waitingForNPC && walker.IsIdling) {
			walker.Play();
		}
    }

	private void OnTriggerStay(Collider other) {
		Player p = other.GetComponent<Player>();
		if (p != null && !waitingForNPC && walker.IsIdling) {
			walker.Play();
		}
	}
}
