/*
 * Builds a rebinding screen for the character action set and keeps each binding button's label in
 * step with its action's bindings. Start makes one label per action and one clickable binding row
 * per action that already has bindings, and it hooks the listen callbacks so that label text
 * follows the listening flow. A click on a row marks that row in currentlyBinding and starts
 * listening on its action; the found and added callbacks then rewrite that row's text. Reset
 * restores the action set and rewrites every row from its action's current bindings.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using InControl;

/// <summary>
/// Action labels and binding rows go into separate containers, so their layout groups arrange them
/// side by side.
/// </summary>
public class BindingGUI : MonoBehaviour
{
    #region Properties

    [Header("Prefabs")]
    public GameObject actionItemPrefab;
    public GameObject bindingItemPrefab;

    [Header("Containers")]
    public GameObject actionContainer;
    public GameObject bindingContainer;

    /// <summary>
    /// The row whose action is listening now; the listen callbacks write their results to it. It is
    /// not cleared when listening ends.
    /// </summary>
    BindingObject currentlyBinding;
    /// <summary>
    /// Every binding row created in Start; Reset walks this list to refresh the labels.
    /// </summary>
    List<BindingObject> allBindings = new List<BindingObject>();

    #endregion

    #region MonoBehaviour

    void Start ()
    {
        var actionSet = ActionSets.GetSet<CharacterActionSet>();

        // Runs for each candidate binding while an action listens. Returning false rejects the
        // binding, so Escape cancels instead of being bound.
        actionSet.ListenOptions.OnBindingFound = delegate(PlayerAction action, BindingSource binding) 
        {
            // Compares the found source with a newly built Escape key source, so any Escape press
            // ends up here.
            if (binding == new KeyBindingSource(Key.Escape))
            {
                if (currentlyBinding != null)
                {
                    currentlyBinding.Text.text = GenerateBindingName(action.Bindings);
                }

                // Listening is stopped here because a rejected binding does not end the listen by
                // itself; the label was already restored from the action's unchanged bindings.
                action.StopListeningForBinding();
                return false;
            }

            return true;
        };

        // Called after a binding has been accepted and added, so the rebuilt name already holds
        // the new entry.
        actionSet.ListenOptions.OnBindingAdded = delegate(PlayerAction action, BindingSource binding) 
        {
            if (currentlyBinding != null)
            {
                currentlyBinding.Text.text = GenerateBindingName(action.Bindings);
            }
        };

        foreach (var action in actionSet.Actions)
        {
            CreateAction(action.Name, actionContainer.transform);

            // Actions with no bindings get a label but no binding row, so they cannot be rebound
            // from this screen.
            if (action.Bindings.Count > 0)
            {
                var binding = CreateBinding(string.Empty, bindingContainer.transform, action);
                binding.Text.text = GenerateBindingName(action.Bindings);
                allBindings.Add(binding);
            }
        }
    }

    /// <summary>
    /// The name argument sets both the label and the GameObject name; Start passes an empty string
    /// and then overwrites the label.
    /// </summary>
    BindingObject CreateBinding(string name, Transform parent, PlayerAction action)
    {
        var bindingObject = new BindingObject(Instantiate(bindingItemPrefab), action);
        bindingObject.RectTransform.SetParent(parent);
        bindingObject.RectTransform.localScale = Vector3.one;
        // The lambda captures this row and its action, so each button rebinds only its own action.
        bindingObject.Button.onClick.AddListener(() => Rebind(bindingObject, action));
        bindingObject.Text.text = name;
        bindingObject.GameObject.name = name + "(Binding)";

        return bindingObject;
    }

    /// <summary>
    /// Switching straight from one row to another puts the first row's real binding text back
    /// before the prompt moves.
    /// </summary>
    void Rebind(BindingObject bindingObject, PlayerAction action)
    {
        if (currentlyBinding != null && currentlyBinding != bindingObject)
        {
            currentlyBinding.Text.text = GenerateBindingName(currentlyBinding.Action.Bindings);
        }

        currentlyBinding = bindingObject;
        currentlyBinding.Text.text = "Press a button to bind... (ESC to cancel)";
        // From here on the OnBindingFound and OnBindingAdded delegates set up in Start decide what
        // happens.
        action.ListenForBinding();
    }

    /// <summary>
    /// Joins binding names with " / ", for example W and Up Arrow give "W / Up Arrow"; an empty
    /// collection gives an empty string.
    /// </summary>
    string GenerateBindingName(ReadOnlyCollection<BindingSource> bindings)
    {
        string name = string.Empty;
        for (int i = 0; i < bindings.Count; i++) 
        {
            if (i != 0)
            {
                name += " / ";
            }

            name += bindings[i].Name;
        }

        return name;
    }

    /// <summary>
    /// The prefab needs a RectTransform on its root and a Text somewhere in its children.
    /// </summary>
    GameObject CreateAction(string name, Transform parent)
    {
        var action = Instantiate(actionItemPrefab);
        var rectTransform = action.GetComponent<RectTransform>();
        var text = action.GetComponentInChildren<Text>();

        rectTransform.SetParent(parent);
        // Scale is reset after reparenting so a canvas's scale does not resize the new item.
        rectTransform.localScale = Vector3.one;

        text.text = name;
        action.name = name + "(Action)";

        return action;
    }

    /// <summary>
    /// Public so a UI button can call it; every row is relabelled because the reset can change any
    /// action's bindings.
    /// </summary>
    public void Reset()
    {
        var actionSet = ActionSets.GetSet<CharacterActionSet>();
        actionSet.Reset();

        foreach (var binding in allBindings)
        {
            binding.Text.text = GenerateBindingName(binding.Action.Bindings);
        }
    }

    void Update ()
    {
    
    }

    #endregion
}

/// <summary>
/// Wraps an instantiated binding prefab and caches its RectTransform, child Text and Button,
/// together with the action the row edits.
/// </summary>
public class BindingObject
{
    public BindingObject (GameObject obj, PlayerAction action)
    {
        GameObject = obj;
        Action = action;
        RectTransform = GameObject.GetComponent<RectTransform>();
        Text = GameObject.GetComponentInChildren<Text>();
        Button = GameObject.GetComponent<Button>();
    }

    public GameObject GameObject { get; private set; }
    public RectTransform RectTransform { get; private set; }
    public Text Text { get; private set; }
    public Button Button { get; private set; }
    public PlayerAction Action { get; private set; }
}
