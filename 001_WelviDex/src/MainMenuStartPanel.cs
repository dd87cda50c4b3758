/*
 * Shows a "press any button" screen and leaves it for the main menu. While its MenuScreen is
 * visible, a left mouse click, any InControl key or one of the bound gamepad buttons starts the
 * transition. That moves the start screen down and the main menu screen up.
 */
using UnityEngine;
using InControl;
using Interface;


[RequireComponent(typeof(MenuScreen))]
public class MainMenuStartPanel : MonoBehaviour {

	[SerializeField]
	private MenuScreen mainMenuScreen;

	private MenuScreen startMenuScreen;

	/// <summary>
	/// Binds Action1 to Action4, Command and Start to a single action, so any of them counts as a
	/// press.
	/// </summary>
	private class StartMenuPanelActionSet : PlayerActionSet
	{
		public PlayerAction AnyButton
		{
			get;
			private set;
		}

		public StartMenuPanelActionSet()
		{
			this.AnyButton = CreatePlayerAction("AnyKey");
			this.AnyButton.AddBinding(new DeviceBindingSource(InputControlType.Action1));
			this.AnyButton.AddBinding(new DeviceBindingSource(InputControlType.Action2));
			this.AnyButton.AddBinding(new DeviceBindingSource(InputControlType.Action3));
			this.AnyButton.AddBinding(new DeviceBindingSource(InputControlType.Action4));
			this.AnyButton.AddBinding(new DeviceBindingSource(InputControlType.Command));
			this.AnyButton.AddBinding(new DeviceBindingSource(InputControlType.Start));
		}
	}


	private StartMenuPanelActionSet actionSet;

	/// <summary>
	/// Set false only in Awake, so the transition fires at most once per Awake.
	/// </summary>
	private bool isTransitioning = false;

	// Use this for initialization
	private void Awake()
	{
		startMenuScreen = GetComponent<MenuScreen>();
		actionSet = new StartMenuPanelActionSet();
		isTransitioning = false;
	}

	void Update()
	{
		// Input is ignored while the start screen is hidden.
		if(startMenuScreen.IsHidden)
		{
			return;
		}

		// Checked every visible frame, but a press only counts while no transition is running.
		bool actionPressed = Input.GetMouseButtonDown(0) || InputManager.AnyKeyIsPressed || actionSet.AnyButton.IsPressed;

		if(!isTransitioning && actionPressed)
		{
			this.Transition();
		}
	}

	void Transition()
	{
		isTransitioning = true;

		startMenuScreen.NavigateFrom(ScreenStack.Direction.Down);
		mainMenuScreen.NavigateTo(ScreenStack.Direction.Up);
	}
}
