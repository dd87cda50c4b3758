/*
 * Wraps one boolean stored in PlayerPrefs under prefKey as an int. The getter reads the stored
 * value once and caches it, and returns the serialized default when the key does not exist. The
 * setter writes the value and saves immediately.
 */
using System;
using UnityEngine;

public class PlayerPrefToggle : MonoBehaviour
{
	public bool PrefValue
	{
		get
		{
			if (!this.cached && PlayerPrefs.HasKey(this.prefKey))
			{
				this.prefValue = Convert.ToBoolean(PlayerPrefs.GetInt(this.prefKey));
				// cached is always false at this point, so this sets it true and later reads skip
				// PlayerPrefs.
				this.cached = !this.cached;
			}
			return this.prefValue;
		}
		set
		{
			this.prefValue = value;
			PlayerPrefs.SetInt(this.prefKey, Convert.ToInt32(this.prefValue));
			PlayerPrefs.Save();
		}
	}

	[SerializeField]
	private bool prefValue;

	private bool cached;

	[SerializeField]
	private string prefKey = string.Empty;
}
