/*
 * On Awake, builds an EventSystemActionSet and gives it default keyboard and gamepad bindings. It
 * then plugs the set's submit, cancel and move actions into the InControlInputModule on the same
 * object. The submit and cancel inputs come from the inspector, while the directions always map to
 * the arrow keys, the left stick and the d-pad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using InControl;

[RequireComponent(typeof(InControlInputModule))]
public class EventSystemActionSetter : MonoBehaviour {
    /// <summary>
    /// Inspector choices for confirm and back. Each action receives both its controller button and
    /// its key as default bindings.
    /// </summary>
    [SerializeField] InputControlType submitButton = InputControlType.Action1;
    [SerializeField] InputControlType cancelButton = InputControlType.Action2;

    [SerializeField] Key submitKey;
    [SerializeField] Key cancelKey = Key.Escape;

    InControlInputModule module;
    EventSystemActionSet set;

    void Awake() {
        module = GetComponent<InControlInputModule>();

        set = new EventSystemActionSet();
        SetBinds(set, module);
        ApplySet(set, module);
    }

    void SetBinds(EventSystemActionSet actionSet, InControlInputModule module) {
        actionSet.Submit.AddDefaultBinding(submitButton);
        actionSet.Submit.AddDefaultBinding(submitKey);

        actionSet.Cancel.AddDefaultBinding(cancelButton);
        actionSet.Cancel.AddDefaultBinding(cancelKey);

        actionSet.Left.AddDefaultBinding(Key.LeftArrow);
        actionSet.Left.AddDefaultBinding(InputControlType.LeftStickLeft);
        actionSet.Left.AddDefaultBinding(InputControlType.DPadLeft);

        actionSet.Right.AddDefaultBinding(Key.RightArrow);
        actionSet.Right.AddDefaultBinding(InputControlType.LeftStickRight);
        actionSet.Right.AddDefaultBinding(InputControlType.DPadRight);

        actionSet.Up.AddDefaultBinding(Key.UpArrow);
        actionSet.Up.AddDefaultBinding(InputControlType.LeftStickUp);
        actionSet.Up.AddDefaultBinding(InputControlType.DPadUp);

        actionSet.Down.AddDefaultBinding(Key.DownArrow);
        actionSet.Down.AddDefaultBinding(InputControlType.LeftStickDown);
        actionSet.Down.AddDefaultBinding(InputControlType.DPadDown);

        // Move counts as pressed at the same magnitude the module uses for analog movement, which
        // keeps the action and the module in step.
        actionSet.Move.StateThreshold = module.analogMoveThreshold;

        ActionSets.Assign(actionSet);
    }

    /// <summary>
    /// This runs after SetBinds in Awake, so the module receives actions that already carry their
    /// bindings and threshold.
    /// </summary>
    void ApplySet(EventSystemActionSet actionSet, InControlInputModule module) {
        module.CancelAction = actionSet.Cancel;
        module.SubmitAction = actionSet.Submit;
        module.MoveAction = actionSet.Move;
    }
}
