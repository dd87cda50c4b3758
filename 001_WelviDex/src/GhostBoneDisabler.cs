/*
 * Each physics step, the mesh renderer is on only while the player's lantern is showing and the
 * player is within the lantern light's range of this object; otherwise it is off. If the light is
 * missing while the lantern shows, the renderer keeps its last state.
 */
using UnityEngine;

public class GhostBoneDisabler : MonoBehaviour
{
	private void Start()
	{
		this.renderer = base.GetComponent<MeshRenderer>();
	}

	private void FixedUpdate()
	{
		if (Player.Instance.LanternWrapper.IsShowing)
		{
			Light mainLight = Player.Instance.LanternWrapper.Lantern.MainLight;
            if (mainLight == null)
            {
                return;
            }
			float distance = Vector3.Distance(Player.Instance.CachedTransform.position, base.transform.position);
			if (distance <= mainLight.range)
			{
				this.renderer.enabled = true;
			}
			else
			{
				this.renderer.enabled = false;
			}
		}
		else
		{
			this.renderer.enabled = false;
		}
	}

	private MeshRenderer renderer;
}
