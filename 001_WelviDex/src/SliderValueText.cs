/*
 * Mirrors a slider in a TextMeshPro label as value × multiplier followed by affix, formatted with
 * one decimal or rounded to an integer. A listener updates the text on every change, and Start
 * writes the starting value. For example, 0.75 with multiplier 100 and affix "%" shows "75.0%", or
 * "75%" without decimals.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SliderValueText : MonoBehaviour
{
    [SerializeField]
    private Slider slider;

    [SerializeField]
    private TextMeshProUGUI text;

    [SerializeField]
    private float multiplier = 1f;

    [SerializeField]
    private string affix = string.Empty;

    [SerializeField]
    private bool showDecimals = true;

    private void Start()
    {
        // With no slider assigned, nothing is subscribed and the text is left as it is.
        if (slider != null)
        {
            slider.onValueChanged.AddListener((v) =>
            {
                if (showDecimals)
                {
                    // "F1" always shows one decimal place, using the current culture's decimal
                    // separator.
                    text.text = string.Format("{0}{1}", (v * multiplier).ToString("F1"), affix);
                }
                else
                {
                    text.text = string.Format("{0}{1}", Mathf.RoundToInt(v * multiplier).ToString(), affix);
                }
            });

            if (showDecimals)
            {
                text.text = string.Format("{0}{1}", (slider.value * multiplier).ToString("F1"), affix);
            }
            else
            {
                text.text = string.Format("{0}{1}", Mathf.RoundToInt(slider.value * multiplier).ToString(), affix);
            }
        }
    }
    
    /// <summary>
    /// Editor hook: when no text is assigned, it picks up a TextMeshProUGUI on the same GameObject.
    /// </summary>
    private void OnValidate()
    {
        if (text == null)
        {
            text = GetComponent<TextMeshProUGUI>();
        }
    }
}
