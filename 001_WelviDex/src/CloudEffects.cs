using UnityEngine;

/// <summary>
/// Plays pooled particles where this object passes into the shell of a cloud-layer collider.
/// </summary>
public class CloudEffects : MonoBehaviour
{
	[SerializeField]
	int cloudLayer = 0;

	[SerializeField]
	string pooledObjectName = string.Empty;

	public void OnTriggerEnter( Collider other )
	{
		// Guard clausule: Not a cloud
		if( other.gameObject.layer != cloudLayer )
			return;

		// Try collide with the shell
		Ray ray = new Ray( other.transform.position + other.transform.forward, other.transform.forward * -1 );
		RaycastHit rayHit;
		// Collider.Raycast tests only this collider, so other geometry cannot block the hit.
		if( other.Raycast( ray, out rayHit, 1.1f ) )
		{
			// We have hit the shell, lets do this
			Debug.DrawRay( ray.origin, ray.direction, Colors.Chocolate, 5.0f );

			var dirtClone = ObjectPool.Instance.GetObjectForType( pooledObjectName, false );
			if( dirtClone != null )
			{
				var particles = dirtClone.GetComponent<ParticleSystem>();
				// A pooled object without a ParticleSystem is left unplaced and does not play.
				if( particles != null )
				{
					dirtClone.transform.position = rayHit.point;
					dirtClone.transform.rotation = transform.rotation;
					particles.Play();
				}
			}
		}
	}
}
