/*
 * Selects a given object in the current EventSystem and, when the debug flag is on, logs the
 * selected object's name every frame.
 */
using WelviDex.Logger;
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemExtender : MonoBehaviour
{
    public static void SetSelectedObject(Object unityObject)
    {
        // Anything that isn't a GameObject, such as a component, is ignored and the selection
        // stays as it was.
        GameObject gameObject = unityObject as GameObject;
        if (gameObject == null) return;

        EventSystem.current.SetSelectedGameObject(gameObject);
    }

    public bool debugSelectedGameObject;

    void Update()
    {
        if(debugSelectedGameObject)
        {
            WelviDex.Logger.Logger.Log(EventSystem.current.currentSelectedGameObject.name);
        }
    }
}
