/*
 * Sends each line typed into the attached InputField to CLog.LogCommand when editing ends, then
 * clears the field.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Handles command execution
/// </summary>
public class CLogInput : MonoBehaviour
{
    InputField inputField;
    Navigation noNav = new Navigation() { mode = Navigation.Mode.None };

    void Awake()
    {
        inputField = GetComponent<InputField>();

        if (inputField != null)
        {
            inputField.onEndEdit.AddListener(OnSubmit);
        }
    }

    public void OnSubmit(string message)
    {
        if (EventSystem.current.alreadySelecting)
        {
            return;
        }

        CLog.LogCommand(message);

        inputField.text = string.Empty;
        // Reactivating and reselecting the field keeps keyboard focus in it, so commands can be
        // typed one after another.
        inputField.ActivateInputField();
        inputField.Select();
    }
}
