/*
 * Writes the configured boolean under the configured key into the shared game progress when
 * called.
 */
using UnityEngine;


	public class SetProgress : MonoBehaviour 
	{
		public string key;
		public bool value;

		public void SetProgressInternal()
		{
			Singleton<GameProgress>.Instance.SetProgress(this.key, this.value);
		}		
	}
