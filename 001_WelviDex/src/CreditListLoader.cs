/*
 * On Awake, parses the credits text asset and builds the whole credits UI from it: one section
 * prefab per department, one role block per role inside it, and one entry per name. Parts are
 * created in the order the parsed index yields them.
 */
using UnityEngine;

public class CreditListLoader : MonoBehaviour
{
    [SerializeField]
    private TextAsset credits;
    [SerializeField]
    private GameObject creditSectionPrefab;
    [SerializeField]
    private RectTransform sectionContainer;

    private void Awake()
    {
        CreditIndex index = CreditsParser.Parse( credits );

        foreach ( CreditDepartment dep in index )
        {
            GameObject section = Instantiate( creditSectionPrefab );
            section.transform.SetParent( sectionContainer, false );
            section.transform.localScale = Vector3.one;
            CreditGUISection main = section.GetComponent<CreditGUISection>();

            // A section prefab without the section component stays in the container empty, and its
            // roles are skipped.
            if ( main != null )
            {
                main.DepartmentLabel = dep.Name;

                foreach ( CreditSection roleSection in dep )
                {
                    CreditGUISubsection roleSectionContainer = main.CreateNewSection( roleSection.Name );

                    foreach ( Credit credit in roleSection )
                    {
                        roleSectionContainer.AddCreditor( credit );
                    }
                }
            }
        }
    }
}
