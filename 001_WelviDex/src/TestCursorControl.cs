/*
 * When the active InControl device changes, this hides the cursor for a controller. It shows the
 * cursor for a keyboard only while the game is paused, and otherwise leaves it alone.
 */
using UnityEngine;
using InControl;

public class TestCursorControl : MonoBehaviour{
    void Start(){
        InputManager.OnActiveDeviceChanged += OnActiveDeviceChanged;
    }

    void OnActiveDeviceChanged(InputDevice inputDevice){
        if(inputDevice.IsController()){
            CursorUtility.HideCursor();
        } else if(inputDevice.IsKeyboard() && Singleton<PauseHandler>.Instance.IsPaused()){
            CursorUtility.ShowCursor();
        }
    }
}
