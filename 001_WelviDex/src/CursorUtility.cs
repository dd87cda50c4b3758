/*
 * Switches the OS cursor between two states: a visible pointer, confined to the window only in
 * fullscreen, and a hidden, locked one. It can also re-apply confinement later through a coroutine
 * on the Timing scheduler.
 */
using System.Collections.Generic;

using UnityEngine;

using Timing = MovementEffects.Timing;


public static class CursorUtility{
    public static void ShowCursor(){
        if(Screen.fullScreen){
            Cursor.lockState = CursorLockMode.Confined;
        } else{
            Cursor.lockState = CursorLockMode.None;
        }

        Cursor.visible = true;
    }

    public static void HideCursor(){
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public static void UpdateConfinement(){
        if(Screen.fullScreen){
            SetConfinement(true);
        } else{
            SetConfinement(false);
        }
    }

    public static void SetConfinement(bool shouldConfine){
        Timing.RunCoroutine(SetConfinementRoutine(shouldConfine));
    }

    /// <summary>
    /// This yields twice to the scheduler before touching lockState, so the change lands after the
    /// call returns. A HideCursor made in between has its Locked state overwritten. Visibility is
    /// left unchanged.
    /// </summary>
    static IEnumerator<float> SetConfinementRoutine(bool shouldConfine){
        yield return 0;

        yield return 0;

        if(shouldConfine){
            Cursor.lockState = CursorLockMode.Confined;
        } else{
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
