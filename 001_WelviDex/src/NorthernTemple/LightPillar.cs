/*
 * Forms a network of light pillars. A powered pillar sends a pooled LightBubble from its start
 * point to each branch's end point. A pillar that receives one counts it and sends on to its own
 * branches, so the light travels down the chain. Power-up cannot be undone and is required for
 * sending. A pillar counts as receiving for a short window after each arrival, and that is what it
 * reports as a trigger predicate.
 */
using WelviDex;
using WelviDex.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace NorthernTemple
{
	public class LightPillar : MonoBehaviour, ITriggerPredicate
	{
		[SerializeField] protected string pooledObjectName = string.Empty;
		
		[SerializeField] private RendererMaterial glowMaterial;
		[SerializeField] private RendererMaterial[] glowingParts;
		
		[SerializeField] protected LightPillar[] branches;
		[SerializeField] private float glowFadeTime = 1f;
	
		[SerializeField] UnityEvent OnPoweredUp;
		
		/// <summary>
		/// These offsets are local to this transform; the public properties return them in world
		/// space.
		/// </summary>
		[SerializeField] private Vector3 startPosition;
		[SerializeField] private Vector3 endPosition;
		
		/// <summary>
		/// Seconds after the last arrival during which IsReceiving stays true.
		/// </summary>
		[SerializeField] private float isReceivingThreshold = 1f;
		
		private bool isPoweredUp;
		protected float lastReceieve;
		private float lastSent;
		
		protected int received;
		protected int sent;
		
		public Vector3 StartPosition
		{
			get
			{
				return transform.LocalToWorld(startPosition);
			}
		}
		
		public Vector3 EndPosition
		{
			get
			{
				return transform.LocalToWorld(endPosition);
			}
		}
		
		[EditorButton]
		public void PowerUp()
		{
			// Power-up happens once; later calls leave the glow and the event alone.
			if(IsPoweredUp())
				return;
		
			Material mat = glowMaterial.GetMaterial();
			
			if(mat != null)
				StartCoroutine(mat.FadeMaterialEmission(0f, 1.75f, glowFadeTime));
			
			if(glowingParts != null)
			{
				foreach(var part in glowingParts)
				{
					var material = part.GetMaterial();
					StartCoroutine(material.FadeMaterialEmission(0f, 1.75f, glowFadeTime));
				}
			}
			
			isPoweredUp = true;
			
			OnPoweredUp.Invoke();
		}
		
		public virtual void SendAll()
		{
			for(int i = 0; i < branches.Length; i++)
			{
				if(branches[i] == null)
					continue;
				
				Send(branches[i]);
			}
		}
		
		protected virtual void Send(LightPillar pillar)
		{
			// An unpowered pillar drops the send, which also stops the light from passing through
			// it.
			if(!IsPoweredUp())
				return;
			
			GameObject go = Singleton<ObjectPool>.Instance.GetObjectForType(pooledObjectName, true);
			
			if(go == null)
				return;
			
			LightBubble bubble = go.GetOrAddComponent<LightBubble>();
			bubble.Init(StartPosition, pillar.EndPosition, pillar);
			
			bubble.Fire();
			
			lastSent = Time.time;
			sent++;
		}
		
		public virtual void Receive(LightBubble bubble)
		{
			received++;
			lastReceieve = Time.time;
			
			SendAll();
		}
		
		public bool IsPoweredUp()
		{
			return isPoweredUp;
		}
		
		public bool IsReceiving()
		{
			// True only if something has arrived and the last arrival was less than the threshold
			// ago. With a threshold of 1 and an arrival at time 10.0, it holds until 11.0.
			return received > 0 && Time.time < lastReceieve + isReceivingThreshold;
		}
		
		public void OnDrawGizmos()
		{
			if(branches == null)
				return;
			
			Gizmos.color = Color.red;
			
			for(int i = 0; i < branches.Length; i++)
			{
				if(branches[i] == null)
					continue;
				
				Gizmos.DrawLine(StartPosition, branches[i].EndPosition);
			}
			
			Gizmos.color = Color.white;
		}
		
		public void OnDrawGizmosSelected()
		{
			Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.localScale);
			Gizmos.matrix = Matrix4x4.identity;
		}
		
		#region ITriggerPredicate
		public bool Passes()
		{
			return IsReceiving();
		}
		#endregion
	}
}
