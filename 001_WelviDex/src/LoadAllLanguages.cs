/*
 * Fills a dropdown with the supported languages and applies the chosen one. Languages are sorted
 * by native name. Two Chinese codes take their display text from nameMap, and the option matching
 * the loaded language is preselected. A selection changes the language, marks the parent dirty and
 * stores the language code as a game setting.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine.UI;
using System;
using WelviDex.Extensions;

public class LoadAllLanguages : DropdownSetter
{
    /// <summary>
    /// Display names that replace nativeName in the dropdown for the listed language codes.
    /// </summary>
    private Dictionary<string, string> nameMap = new Dictionary<string, string>(){
        {"zh-CHT", "繁體中文"},
        {"zh-CHS", "简体中文"}
    };
    private List<SmartCultureInfo> availableLanguages;

    protected override void Start()
    {
        if (Label != null)
        {
            Label.text = LanguageManager.Instance.GetCultureInfo(LanguageManager.Instance.LoadedLanguage).nativeName.FirstLetterToUpper();
        }
        availableLanguages = this.GetLanguages();

        // Ordinal sort orders by UTF-16 code units. The list order must match the dropdown order,
        // because OnValueChanged indexes this list with the option index.
        availableLanguages.Sort((a, b) => String.Compare(a.nativeName, b.nativeName, StringComparison.Ordinal));

        int selectedIndex = 0;
        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>(availableLanguages.Count);
        for (int i = 0; i < availableLanguages.Count; i++)
        {
            string name = availableLanguages[i].nativeName;
            if (nameMap.ContainsKey(availableLanguages[i].languageCode))
            {
                name = nameMap[availableLanguages[i].languageCode];
            }

            // If no language matches the loaded one, selectedIndex stays 0 and the first option is
            // selected.
            if (availableLanguages[i].languageCode == LanguageManager.Instance.LoadedLanguage)
            {
                selectedIndex = i;
            }
            options.Add(new Dropdown.OptionData(name.FirstLetterToUpper()));
        }
        DropDown.options = options;
        DropDown.value = selectedIndex;
        base.Start();
    }

    private List<SmartCultureInfo> GetLanguages()
    {
        return LanguageManager.Instance.GetSupportedLanguages();
    }

    protected override void OnValueChanged(int value)
    {
        // The label gets the culture's nativeName uppercased, not the nameMap text shown in the
        // list.
        string name = ChangeLanguage(this.availableLanguages[value]);

        if (Label != null)
        {
            Label.text = name.FirstLetterToUpper();
        }
    }

    public string ChangeLanguage(SmartCultureInfo cultureInfo)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }

        LanguageManager.Instance.ChangeLanguage(cultureInfo);

        // Saves the language code under the section and key that GameSettingsMap maps from this
        // setter's section and key fields.
        GameSettingService.SetSetting(cultureInfo.languageCode, GameSettingsMap.Get(section), GameSettingsMap.Get(key));

        return cultureInfo.nativeName;
    }


}
