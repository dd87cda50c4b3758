/*
 * Builds one department block of the credits screen: a department label, plus role blocks spawned
 * from a prefab under this object. Each role block is returned so the caller can fill it with
 * names.
 */
using TMPro;
using UnityEngine;

public class CreditGUISection : MonoBehaviour
{
    [Header( "Department" )]
    [SerializeField]
    private TextMeshProUGUI departmentLabel;

    [Header( "Generated" )]
    [SerializeField]
    private GameObject roleContainerPrefab;

    //
    // Properties
    //
    public string DepartmentLabel
    {
        get { return departmentLabel.text; }
        set { departmentLabel.text = value; }
    }

    //
    // Methods
    //
    private void Awake()
    {
    }

    public CreditGUISubsection CreateNewSection( string name )
    {
        GameObject section = Instantiate( roleContainerPrefab );
        // Passing false keeps the prefab's own local layout instead of its world position, and the
        // scale is then reset to one.
        section.transform.SetParent( transform, false );
        section.transform.localScale = Vector3.one;

        CreditGUISubsection sectionContainer = section.GetComponent<CreditGUISubsection>();
        sectionContainer.PositionLabel = name;

        return sectionContainer;
    }
}
