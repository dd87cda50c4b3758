/*
 * Sequencer event that switches emission of the assigned Particle Playground system on or off
 * according to the emit flag.
 */
using UnityEngine;
using WellFired;

[USequencerFriendlyName("Set Emission")]
[USequencerEvent("Particle Playground/Emit")]
[USequencerEventHideDuration]
public class USParticlePlaygroundEmit : USEventBase
{
    [SerializeField]
    private ParticlePlayground.PlaygroundParticlesC particles;

    [SerializeField]
    private bool emit;

	public override void FireEvent()
	{
        // Skipped when the system is unassigned or reports that it is not ready.
        if (particles == null || !particles.IsReady()) {
            return;
        }

        particles.Emit(emit);
	}

	public override void ProcessEvent(float runningTime)
	{
	}
}
