/*
 * Opens and closes a bridge through two animator triggers, and keeps its collider object active
 * only while opened; Awake starts it inactive.
 */
using UnityEngine;

namespace NorthernTemple
{
	public class ActivationBridge : MonoBehaviour
	{
		[SerializeField] private AnimatorTrigger openTrigger;
		[SerializeField] private AnimatorTrigger closeTrigger;
		
		[SerializeField] private GameObject collider;

		private bool open;
		
		public void Awake()
		{
			if(collider != null)
				collider.SetActive(false);
		}
		
		public void Toggle()
		{
			if(open)
				Close();
			else
				Open();
		}
		
		public void Open(bool force = false)
		{
			if(open && !force) return;
			
			// The open flag changes only when the trigger reports success, but the collider
			// switches either way.
			if(openTrigger.SetTrigger())
				open = true;
			
			if(collider != null)
				collider.SetActive(true);
		}
			
		public void Close(bool force = false)
		{
			if(!open && !force) return;
			
			if(closeTrigger.SetTrigger())
				open = false;
			
			if(collider != null)
				collider.SetActive(false);
		}
	}
}
