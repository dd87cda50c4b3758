/*
 * Sizes a frame around its SubMenuBrain each frame, easing toward the panel's rect plus a border
 * while it fades in and shrinking by the border as it fades out. When the frame has child images
 * named arrowUp and arrowDown, they sit just above and below the frame, bob slowly and dim when
 * the first or last item of the current submenu is selected or the submenu is behind another.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;


public class MenuFrameBrain : MonoBehaviour
{
    Image img;
    Image arrowup;
    Image arrowdown;
    MainMenuBrain menu;
    SubMenuBrain submenu;

    RectTransform rect;

    Vector2 size;
    Vector2 sizetarget;

    float distancefromborder;

    public float towardsspeed = 6f;

    float arrowdist;
    float sineup;
    float sinedown;

    bool HASARROWS { get { return arrowdown != null && arrowup != null; } }
    /// <summary>
    /// Alpha thresholds of 0.99 and 0.01 tell the fading phases apart from fully shown or hidden.
    /// </summary>
    bool MovingIn { get { return submenu.SHOWING && submenu.ALPHA < .99f; } }
    bool MovingOut { get { return !submenu.SHOWING && submenu.ALPHA > .01f; } }
    bool Showing { get { return submenu.ALPHA > .01f; } }

    void Awake()
    {
        menu = GetComponentInParent<MainMenuBrain>();
        img = GetComponent<Image>();
        rect = GetComponent<RectTransform>();
        submenu = GetComponentInParent<SubMenuBrain>();

        Image[] things = GetComponentsInChildren<Image>();
        foreach (Image imageinive in things)
        {
            if (imageinive.gameObject.name == "arrowUp")
            {
                arrowup = imageinive;
            }
            if (imageinive.gameObject.name == "arrowDown")
            {
                arrowdown = imageinive;
            }
        }

        if (HASARROWS)
        {
            float move_height = ((size.y*.5f)*arrowdist)+7f;
            arrowdown.rectTransform.localPosition = new Vector2(0, move_height);
            arrowup.rectTransform.localPosition = new Vector2(0, -move_height);
        }
    }

    void Update()
    {
        Rect r = submenu.RECT.rect;
        sizetarget = new Vector2(r.width + distancefromborder, r.height + distancefromborder);

        // While hidden the frame and arrows snap to their resting values, so the next fade-in
        // starts from the full target size with arrows 10 % out.
        if (Showing)
        {
            if (MovingOut)
            {
                sizetarget -= Vector2.one*distancefromborder;
                arrowdist = Mathf.Lerp(arrowdist,1.1f,6f*Time.unscaledDeltaTime);
            }
            else
            {
                arrowdist = Mathf.Lerp(arrowdist, 1f, 6f * Time.unscaledDeltaTime);
            }

            // Eased with unscaled time so the frame animates while the game is paused.
            size = Vector2.Lerp(size, sizetarget, towardsspeed * Time.unscaledDeltaTime);
        }
        else
        {
            size = sizetarget;
            arrowdist = 1.1f;
            sineup = 0f;
            sinedown = 0f;
        }

        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);

        if (HASARROWS)
        {
            HandleArrows();
        }

    }

    void HandleArrows()
    {
        float maxalpha = 0.2f;

        float arrowspeed = 3f;

        // Expects the current submenu to have at least one item; selecting the first item dims the
        // up arrow to 0.2 and stops its bobbing.
        if (submenu.BEHIND || menu.CURRENTSUBMENU.MENUITEMS[0].gameObject == EventSystem.current.currentSelectedGameObject)
        {
            LerpAlpha(ref arrowup,maxalpha);
        }
        else
        {
            sineup -= (Time.unscaledDeltaTime*arrowspeed);
            LerpAlpha(ref arrowup,1f);
        }

        if (submenu.BEHIND || menu.CURRENTSUBMENU.MENUITEMS[menu.CURRENTSUBMENU.MENUITEMS.Count-1].gameObject == EventSystem.current.currentSelectedGameObject)
        {
            LerpAlpha(ref arrowdown,maxalpha);
        }
        else
        {
            sinedown -= (Time.unscaledDeltaTime * arrowspeed);
            LerpAlpha(ref arrowdown,1f);
        }
        // Example: frame height 200 and arrowdist 1 place the arrows 107 units from the centre,
        // bobbing by up to 3 units.
        float move_height = ((size.y * .5f) * arrowdist) + 7f;
        arrowup.rectTransform.localPosition = new Vector2(0, move_height + Mathf.Cos(sineup)*3);
        arrowdown.rectTransform.localPosition = new Vector2(0, -move_height - Mathf.Cos(sinedown) * 3);

    }

    void LerpAlpha(ref Image i, float towards)
    {
        float fadespeed = 6f;
        Color c = i.color;
        float a = c.a;
        // MoveTowards gives a constant fade rate of 6 alpha per second.
        a = Mathf.MoveTowards(a, towards, fadespeed * Time.unscaledDeltaTime);
        c = new Color(c.r, c.g, c.b, a);
        i.color = c;
    }

}
