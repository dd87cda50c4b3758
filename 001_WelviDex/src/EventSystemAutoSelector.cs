/*
 * Restores a UI selection when the event system has none and the player presses a direction. If
 * something was selected earlier, Unity's navigation from that object picks the neighbour in the
 * pressed direction. Otherwise every interactable selectable is scanned, and the one at the edge
 * the input comes from is chosen. Update drives this each frame and tracks the previous frame's
 * selection, so the last real selection is remembered after it is lost.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using InControl;

[RequireComponent(typeof(InControlInputModule), typeof(EventSystem))]
public class EventSystemAutoSelector : MonoBehaviour {
    EventSystem eventSystem;
    InControlInputModule inputModule;

    List<Selectable> allSelectables;
    GameObject lastSelection;
    GameObject lastNonNullSelection;

    void Awake() {
        inputModule = GetComponent<InControlInputModule>();
        eventSystem = GetComponent<EventSystem>();
        allSelectables = new List<Selectable>();
    }

    public void Update() {
        var currentSelection = eventSystem.currentSelectedGameObject;

        if (currentSelection == null) {
            // lastSelection still holds last frame's value here. On the frame the selection drops,
            // that value is copied into lastNonNullSelection and kept until a later loss replaces
            // it.
            if(lastSelection != null){
                lastNonNullSelection = lastSelection;
            }

            if (inputModule.VectorIsPressed) {
                Selectable wantedSelection;

                if (lastNonNullSelection != null) {
                    wantedSelection = FindSelectableFromPreviousSelection();
                } else {
                    wantedSelection = FindSelectableFromScanning();
                }

                if (wantedSelection != null) {
                    wantedSelection.Select();
                    // Clearing the cache makes the next scan rebuild it, so selectables that
                    // appear later, or whose interactable state changes, are taken into account.
                    allSelectables.Clear();
                }
            }
        }

        lastSelection = currentSelection;
    }

    Selectable FindSelectableFromPreviousSelection() {
        if (lastNonNullSelection == null) {
            return null;
        }

        Selectable selectable;

        // The axis with the larger magnitude wins, and ties go to the vertical branch. For
        // example, input (0.8, -0.3) looks right and (0.5, 0.5) looks up.
        if (Mathf.Abs(inputModule.ThisVectorState.x) > Mathf.Abs(inputModule.ThisVectorState.y)) {
            // A positive x looks to the right of the old selection.
            if (Mathf.Sign(inputModule.ThisVectorState.x) > 0) {
                selectable = lastNonNullSelection.GetComponent<Selectable>().FindSelectableOnRight();
            } else {
                selectable = lastNonNullSelection.GetComponent<Selectable>().FindSelectableOnLeft();
            }
        } else {
            if (Mathf.Sign(inputModule.ThisVectorState.y) > 0) {
                selectable = lastNonNullSelection.GetComponent<Selectable>().FindSelectableOnUp();
            } else {
                selectable = lastNonNullSelection.GetComponent<Selectable>().FindSelectableOnDown();
            }
        }

        // This is null when Unity's navigation finds no neighbour in that direction; Update then
        // leaves the selection empty.
        return selectable;
    }

    Selectable FindSelectableFromScanning() {
        // The list is filled only when it is empty, so it acts as a cache across presses until
        // Update clears it after a successful pick.
        if (allSelectables.Count == 0) {
            allSelectables = FindSelectables().ToList();
        }

        Selectable selectable;

        if (Mathf.Abs(inputModule.ThisVectorState.x) > Mathf.Abs(inputModule.ThisVectorState.y)) {
            // Picks the object on the side the input comes from. Pressing right takes the smallest
            // x, so with buttons at x 100, 300 and 500 it selects the one at 100, while pressing
            // left selects the one at 500. Up likewise takes the lowest y. FirstOrDefault gives
            // null when nothing qualifies.
            if (Mathf.Sign(inputModule.ThisVectorState.x) > 0) {
                selectable = allSelectables.OrderBy(i => i.transform.position.x).FirstOrDefault();
            } else {
                selectable = allSelectables.OrderByDescending(i => i.transform.position.x).FirstOrDefault();
            }
        } else {
            if (Mathf.Sign(inputModule.ThisVectorState.y) > 0) {
                selectable = allSelectables.OrderBy(i => i.transform.position.y).FirstOrDefault();
            } else {
                selectable = allSelectables.OrderByDescending(i => i.transform.position.y).FirstOrDefault();
            }
        }

        return selectable;
    }

    private IEnumerable<Selectable> FindSelectables() {
        return UnityEngine.UI.Selectable.allSelectables
            .Where(IsSelectableActuallySelectable);
    }

    /// <summary>
    /// Rejects the selectable if it, or any ancestor holding a Selectable or a CanvasGroup, has
    /// interactable set to false. Active state and visibility are not checked.
    /// </summary>
    private bool IsSelectableActuallySelectable(Selectable selectable) {
        if (!selectable.interactable) {
            return false;
        }

        var parent = selectable.transform.parent;
        while (parent != null) {
            var parentSelectable = parent.GetComponent<Selectable>();
            var parentCanvasGroup = parent.GetComponent<CanvasGroup>();

            var parentSelectableInteractable = true;
            var parentInteractable = true;

            if (parentSelectable != null) {
                parentSelectableInteractable = parentSelectable.interactable;
            }

            if (parentCanvasGroup != null) {
                parentInteractable = parentCanvasGroup.interactable;
            }

            if (!parentSelectableInteractable || !parentInteractable) {
                return false;
            }
            parent = parent.parent;
        }

        return true;
    }
}
