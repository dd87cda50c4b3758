/*
 * Forwards light bubbles to a branch without the powered-up check and without updating the send
 * count or send time.
 */
using UnityEngine;
using WelviDex.Extensions;

namespace NorthernTemple
{
	public class LightRelay : LightPillar
	{		
		protected override void Send(LightPillar pillar)
		{
			GameObject go = Singleton<ObjectPool>.Instance.GetObjectForType(pooledObjectName, true);
			
			if(go == null)
				return;
			
			LightBubble bubble = go.GetOrAddComponent<LightBubble>();
			bubble.Init(StartPosition, pillar.EndPosition, pillar);
			
			bubble.Fire();
		}
	}
}
