/*
 * Copies a shared float into a uGUI Slider's value on each update and fails when no slider is
 * assigned. OnStart and OnReset are empty, so the slider and value bindings survive a reset.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using UnityEngine.UI;

[TaskCategory("Basic/UI"), TaskDescription("Set the value of a uGUI Slider.")]
public class SetSliderValue : BehaviorDesigner.Runtime.Tasks.Action
{
    [UnityEngine.Tooltip("The slider")]
    public Slider slider;
    [UnityEngine.Tooltip("The value")]
    public SharedFloat value;

    public override void OnStart() {
    }

    public override TaskStatus OnUpdate()
    {
        if (slider == null)
        {
            return TaskStatus.Failure;
        }
        // Slider clamps to its own range, e.g. 1.5 on a 0–1 slider becomes 1.
        slider.value = value.Value;
        return TaskStatus.Success;
    }

    public override void OnReset()
    {
    }
}
