/*
 * One inspector row linking a stored setting (section and key) to the camera effect that
 * CameraSettings toggles from its bool value.
 */
using System;
using UnityEngine;

[Serializable]
public class SettingMappedComponent
{
    [SerializeField] private GameSettingSection section;
    [SerializeField] private GameSettingKey key;
    [SerializeField] private CameraSettings.ToggleableCameraOption component;

    public GameSettingSection Section { get { return section; }}
    public GameSettingKey Key { get { return key; }}
    public CameraSettings.ToggleableCameraOption Component { get { return component; } }
}
