/*
 * Each frame, copies the text of the Text component on this object into a TextMeshPro label, but
 * only when it has changed since the last frame. The text present at Awake is not copied until it
 * first changes.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class DropdownItemLabelRelay : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI textMesh;

    private Text unityText;
    private string lastText;

    private void Awake()
    {
        unityText = GetComponent<Text>();
        lastText = unityText.text;
    }

    void Update ()
    {
        // With no target assigned, nothing is tracked, so the first change after a target appears
        // is still seen.
        if (textMesh == null)
        {
            return;
        }

        if (lastText != unityText.text)
        {
            textMesh.text = unityText.text;
        }

        lastText = unityText.text;
    }
}
