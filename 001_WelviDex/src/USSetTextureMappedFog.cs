/*
 * Sequencer event that applies the configured fog setting as an override on the assigned fog when
 * fired; it needs both references and otherwise does nothing.
 */
using WellFired;
using UnityEngine;

public class USSetTextureMappedFog : USEventBase
{
    [SerializeField]
    private TextureMappedFog fog;

    [SerializeField]
    private TextureMappedFogSetting fogSetting;

	public override void FireEvent()
	{
        if (fog == null || fogSetting == null) {
            return;
        }

        fog.SetOverride(fogSetting);
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
