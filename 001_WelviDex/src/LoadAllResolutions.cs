/*
 * Fills a dropdown with the screen resolutions and applies the chosen one. Resolutions are sorted
 * from largest to smallest, and the entry matching the current width and height is preselected. A
 * selection marks the parent dirty, saves the readable resolution as a setting, resizes the screen
 * and updates cursor confinement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class LoadAllResolutions : DropdownSetter
{
    private List<Resolution> availableResolutions;

    protected override void Start()
    {
        if (Label != null)
        {
            Label.text = ResolutionHelper.ToReadable(ScreenUtility.CurrentResolution);
        }
        availableResolutions = this.GetResolutions();

        List<Dropdown.OptionData> options = new List<Dropdown.OptionData>(availableResolutions.Count);

        int selectedIndex = 0;
        for (int i = 0; i < availableResolutions.Count; i++)
        {
            var currentRes = ScreenUtility.CurrentResolution;
            var res = availableResolutions[i];

            // Only width and height are compared. When several entries match, the loop keeps the
            // last one.
            if (res.width == currentRes.width && res.height == currentRes.height)
            {
                selectedIndex = i;
            }

            options.Add(new Dropdown.OptionData(ResolutionHelper.ToReadable(availableResolutions[i])));
        }
        DropDown.options = options;
        DropDown.value = selectedIndex;
        base.Start();
    }

    protected override void OnValueChanged(int value)
    {
        Resolution res = availableResolutions[value];
        this.ChangeResolution(res);

        if (Label != null)
        {
            Label.text = ResolutionHelper.ToReadable(res);
        }
    }

    private List<Resolution> GetResolutions()
    {
        List<Resolution> res = Screen.resolutions.ToList();
        // The list order defines the option indices used by OnValueChanged, so sorting must happen
        // before the options are built.
        res.Sort(CompareResolutions);
        return res;
    }

    /// <summary>
    /// Orders by width descending, then height descending. For example, 1920x1200 comes before
    /// 1920x1080, which comes before 1280x720. Entries equal in both width and height compare as 0
    /// whatever their other fields.
    /// </summary>
    private int CompareResolutions(Resolution r1, Resolution r2)
    {
        if (r1.width == r2.width)
        {
            if (r1.height == r2.height)
            {
                return 0;
            }
            else
            {
                return r1.height < r2.height ? 1 : -1;
            }
        }
        else
        {
            return r1.width < r2.width ? 1 : -1;
        }
    }

    public void ChangeResolution(Resolution res)
    {
        if (Parent != null)
        {
            Parent.IsDirty = true;
        }

        GameSettingService.SetSetting(ResolutionHelper.ToReadable(res), GameSettingsMap.Get(section), GameSettingsMap.Get(key));

        // Keeps the current fullscreen state and changes only the size.
        Screen.SetResolution(res.width, res.height, Screen.fullScreen);
        // Runs after the resize so the cursor confinement uses the new screen size.
        CursorUtility.UpdateConfinement();
    }

}
