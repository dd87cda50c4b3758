/*
 * Toggles its own GameObject to match a boolean game setting and rechecks on each save; a failed
 * read hides the object.
 */
using WelviDex.SettingStorage;
using UnityEngine;

public class GameSettingGUIComponent : MonoBehaviour
{
	[SerializeField]
	private GameSettingSection section;
	
	[SerializeField]
	private GameSettingKey key;
	
	private IGameSettingStorage settingStorage;
	
	private void Awake()
	{
		// Subscribed in Awake rather than OnEnable, so a hidden object still hears saves and can
		// reappear. The first check runs immediately, with null arguments that the handler
		// ignores.
		settingStorage = ServiceLocator.Resolve<IGameSettingStorage>();
		settingStorage.OnSaved += Evaluate;
		Evaluate(null, null);
	}
	
	private void OnDestroy()
	{
		settingStorage.OnSaved -= Evaluate;
	}
	
	private void Evaluate(object sender, SavedEventArgs savedEventArgs)
	{
		var result = settingStorage.GetSettingAsBool(GameSettingsMap.Get(section), GameSettingsMap.Get(key));
		bool status = result.Success && result.Value;
		gameObject.SetActive(status);
	}
}
