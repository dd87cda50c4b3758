/*
 * Builds one role block: a role label, plus one copy of a template for each AddCreditor call. Each
 * copy goes under the creditor container and is named after the person.
 */
using TMPro;
using UnityEngine;

public class CreditGUISubsection : MonoBehaviour
{
    [SerializeField]
    private RectTransform creditorContainer;
    [SerializeField]
    private GameObject creditorTemplate;
    [SerializeField]
    private TextMeshProUGUI positionLabel;

    public string PositionLabel
    {
        get { return positionLabel.text; }
        set { positionLabel.text = value; }
    }

    public void AddCreditor( Credit creditor )
    {
        GameObject subsectionInstance = Instantiate( creditorTemplate );
        subsectionInstance.transform.SetParent( creditorContainer, false );
        subsectionInstance.transform.localScale = Vector3.one;
        subsectionInstance.name = creditor.Name;

        // If the template has no text component, the copy stays named after the person but shows
        // no text.
        TextMeshProUGUI creditorLabel = subsectionInstance.GetComponent<TextMeshProUGUI>();

        if ( creditorLabel != null )
        {
            creditorLabel.text = creditor.Name;
        }
    }
}
