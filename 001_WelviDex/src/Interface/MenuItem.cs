/*
 * Base menu entry that resolves the game setting storage from the service locator on Awake and
 * turns a UI cancel event into a Back call on its assigned screen stack.
 */
namespace Interface
{
	using UnityEngine;
	using UnityEngine.EventSystems;
	using UnityEngine.UI;

	public class MenuItem : MonoBehaviour, ICancelHandler
	{
		public MenuScreen Parent { get; set; }

		public ScreenStack Stack { get; set; }

		protected WelviDex.SettingStorage.IGameSettingStorage GameSettingService { get { return gameSettingService; } }
		private WelviDex.SettingStorage.IGameSettingStorage gameSettingService;

		private void Awake()
		{
			gameSettingService = ServiceLocator.Resolve<WelviDex.SettingStorage.IGameSettingStorage>();
		}

		public virtual void OnCancel(BaseEventData eventData)
		{
			Cancel();
		}

		protected virtual void Cancel()
		{
			// With no stack assigned, cancelling does nothing.
			if (Stack != null) 
			{
				Stack.Back();
			}
		}
	}
}
