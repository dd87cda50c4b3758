/*
 * A test scene helper: on start it applies the stored language setting, then starts whichever
 * dialogue is selected in a dropdown whenever RunDialogue is called.
 */
using UnityEngine;
using UnityEngine.UI;
using WelviDex.SettingStorage;

public class TestDialogue : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private Dropdown dialogueSelector;

    [SerializeField]
    private GameSettingStringValue languageSetting;

    #endregion

    #region MonoBehaviour

    void Start ()
    {
        languageSetting.CacheValue();
        LocalizationUtility.ChangeLanguage(languageSetting.Value);
    }

    #endregion

    #region CallBacks

    /// <summary>
    /// Dialoguer is initialised on first use, and the dropdown's selected index is passed straight
    /// to StartDialogue as the dialogue id.
    /// </summary>
    public void RunDialogue()
    {
        if (!Dialoguer.ready)
        {
            Dialoguer.Initialize();
        }

        Dialoguer.StartDialogue(dialogueSelector.value);
    }

    #endregion
}
