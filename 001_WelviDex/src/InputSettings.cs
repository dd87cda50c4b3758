/*
 * Holds camera input settings: controller axis mappings, mouse factors, invert flags, rotation
 * speed and sensitivities. Serialized fields are set in the Inspector and exposed read-only, and
 * the public non-serialized fields are meant for runtime values.
 */
using UnityEngine;

using WelviDex.SettingStorage;

[System.Serializable]
public class InputSettings {

	[SerializeField]
	private CameraInputMapping controllerHorizontal;
	[SerializeField]
	private CameraInputMapping controllerVertical;
	[SerializeField]
	private float mouseHorizontal;
	[SerializeField]
	private float mouseVertical;

	/// <summary>
	/// hValue and vValue are not serialized, so they reset to zero each time the object is loaded.
	/// </summary>
	[HideInInspector]
	[System.NonSerialized]
	public float hValue;
	[HideInInspector]
	[System.NonSerialized]
	public float vValue;

	/// <summary>
	/// The invert flags are GameSettingBoolValue objects, not plain bools, and the getters return
	/// those objects.
	/// </summary>
	[SerializeField]
	private GameSettingBoolValue invertX;
	[SerializeField]
	private GameSettingBoolValue invertY;

	[SerializeField]
	private float rotationSpeed = 1f;

	/// <summary>
	/// Both sensitivities are not serialized, so they reset to 9 and 6 on load instead of keeping
	/// Inspector values.
	/// </summary>
	[HideInInspector]
	[System.NonSerialized]
	public float verticalSensitivity = 9f;

	[HideInInspector]
	[System.NonSerialized]
	public float horizontalSensitivity = 6f;

	public CameraInputMapping ControllerHorizontal
	{
		get
		{
			return this.controllerHorizontal;
		}
	}
	public CameraInputMapping ControllerVertical
	{
		get
		{
			return this.controllerVertical;
		}
	}

	public float MouseHorizontal
	{
		get
		{
			return this.mouseHorizontal;
		}
	}

	public float MouseVertical
	{
		get
		{
			return this.mouseVertical;
		}
	}

	public float RotationSpeed
	{
		get
		{
			return this.rotationSpeed;
		}
	}

	public GameSettingBoolValue InvertX
	{
		get
		{
			return invertX;
		}
	}

	public GameSettingBoolValue InvertY
	{
		get
		{
			return invertY;
		}
	}
}
