using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode] // This attribute allows the script to run in the editor, providing immediate feedback.
[AddComponentMenu("Layout/Auto Grid Layout Group", 152)]
public class AutoGridLayout : GridLayoutGroup {
    [SerializeField]
    private bool m_IsColumn = false; // Default is fixed row.
    [SerializeField]
    private int m_Column = 1; // Default Column is 1.

    [SerializeField]
    private int m_Row = 1; // Default Row is 1.

    public override void CalculateLayoutInputHorizontal() {
        base.CalculateLayoutInputHorizontal();
        // The value -1 means not yet set; both branches below assign a value.
        float columns = -1; // no sense
        float rows = -1; // no sense


        if (this.m_IsColumn) // fixed column.
        {
            columns = m_Column;
            // A count of zero or less is raised to 1, so the division below cannot divide by zero.
            if (columns <= 0) // check case.
                columns = 1;

            // The number of rows is rounded up. For example, 7 children in 3 columns gives 3 rows.
            rows = Mathf.Max(1, Mathf.CeilToInt(transform.childCount / columns));
        }
        else {
            rows = m_Row;
            if (rows <= 0) // check case.
                rows = 1;

            // With no children the count here is kept at 1, so the cell width stays finite.
            columns = Mathf.Max(1, Mathf.CeilToInt(transform.childCount / rows));
        }

        //Fit Cell Size.
        float fitY = rectTransform.rect.height - ((rows - 1) * spacing.y) - (padding.top + padding.bottom);
        // Spacing between cells and padding are taken away first. For example, a width of 300 with
        // 3 columns, spacing 10 and 20 padding on each side gives (300-20-40)/3, which is 80 per
        // cell.
        float fitX = rectTransform.rect.width - ((columns - 1) * spacing.x) - (padding.right + padding.left);
        Vector2 sizeDelta = new Vector2(fitX / columns, fitY / rows);
        cellSize = sizeDelta;
    }
}
