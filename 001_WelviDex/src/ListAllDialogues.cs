/*
 * Fills this object's Dropdown with the names of the DialoguerDialogues values, replacing any
 * options set in the editor. Enum.GetValues returns the values in ascending numeric order, so an
 * option's position follows the value's rank.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

[RequireComponent(typeof(Dropdown))]
public class ListAllDialogues : MonoBehaviour
{
    private void Awake()
    {
        var dropdown = GetComponent<Dropdown>();
        var values = System.Enum.GetValues(typeof(DialoguerDialogues)).Cast<DialoguerDialogues>();
        var options = new List<Dropdown.OptionData>();

        foreach (DialoguerDialogues value in values)
        {
            options.Add(new Dropdown.OptionData(value.ToString()));
        }

        dropdown.options = options;
    }
}
