using UnityEngine;
using UnityEngine.UI;

public class ResolutionText : MonoBehaviour
{

    private Text Text { get; set; }

    // Use this for initialization
    public void Start()
    {
        Text = GetComponent<Text>();
    }

    // Update is called once per frame
    public void Update()
    {
        if (Text != null)
        {
            Resolution resolution = Screen.currentResolution;
            // Read every frame so the text follows resolution changes made anywhere.
            Text.text = ResolutionHelper.ToReadable(resolution);
        }
    }
}
