/*
 * Shows a frames-per-second figure averaged over updateInterval seconds in a TextMeshProUGUI on
 * the same object, disabling itself when there is none; nothing is counted while time scale is
 * zero.
 */
using System.Text;
using TMPro;
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5F;

    private float accum; // FPS accumulated over the interval
    private int frames; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private TextMeshProUGUI text;
    private StringBuilder stringBuilder;

    private void Start()
    {
        text = GetComponent<TextMeshProUGUI>();
        stringBuilder = new StringBuilder(9);
        if (!text)
        {
            enabled = false;
            return;
        }
        timeleft = updateInterval;
    }

    private void Update()
    {
        if (Time.timeScale == 0)
        {
            return;
        }
        timeleft -= TimeManager.GlobalDeltaTime;
        // Each frame adds its rate scaled by timeScale. Example: timeScale 1 and 0.02 per frame
        // add 50 each; after about 25 frames the 0.5 s interval ends and the text shows 50.00.
        accum += Time.timeScale / TimeManager.GlobalDeltaTime;
        ++frames;
        if (timeleft <= 0.0)
        {
            float fps = accum / frames;
            stringBuilder.Length = 0;
            stringBuilder.Append("FPS:");
            stringBuilder.Append(fps.ToString("F2"));
            text.text = stringBuilder.ToString();
            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }
}
