/*
 * Writes TimeManager.GlobalDeltaTime with three decimals into a TextMeshProUGUI each frame,
 * skipping paused frames and disabling itself without a text component.
 */
using System.Text;
using TMPro;
using UnityEngine;

public class HUDFrameTime : MonoBehaviour
{
    private TextMeshProUGUI text;
    private StringBuilder stringBuilder;

    private void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
        stringBuilder = new StringBuilder(16);
        if (!text)
        {
            enabled = false;
        }
    }

    private void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        // Resetting Length reuses one builder instead of making a new one each frame.
        stringBuilder.Length = 0;
        stringBuilder.Append("Frame Time:");
        stringBuilder.Append(TimeManager.GlobalDeltaTime.ToString("F3"));
        text.text = stringBuilder.ToString();
    }
}
