/*
 * Sizes the menu logo's RectTransform to size times startsizemod. In the ScaleDown coroutine it
 * first waits one second, then shrinks that factor toward 1 and finally shows the parent
 * MainMenuBrain's menu.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class MenuLogoBrain : MonoBehaviour {
    private MainMenuBrain menu;

    private Image img;

    private RectTransform rect;

    private bool done;
    public float size = 300;

    public float startsizemod = 2f;

    // Use this for initialization
    void Awake () {
        menu = GetComponentInParent<MainMenuBrain>();
        img = GetComponent<Image>();
        rect = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
	}

    void UpdateScaleAndPosition()
    {
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size* startsizemod);
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size* startsizemod);
    }

    IEnumerator ScaleDown()
    {
        yield return new WaitForSeconds(1);
        while(startsizemod > 1)
        {
            yield return null;
            // Lerping toward 0.99 rather than 1 lets the factor actually drop below 1 and end the
            // loop. For example, at 60 fps a factor of 2 closes about 10% of the gap per frame,
            // reaching roughly 1.9.
            startsizemod = Mathf.Lerp(startsizemod, 0.99f, 6 * Time.unscaledDeltaTime);
            UpdateScaleAndPosition();
        }
        done = true;
        // Snaps to exactly 1 so the final size equals size on both axes.
        startsizemod = 1;
        UpdateScaleAndPosition();
        menu.ShowMenu();
        print("pos when done: " + rect.localPosition.y);

    }
}
