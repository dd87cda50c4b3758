/*
 * Styles a menu entry: when the object has a Selectable and a child Text, Start makes the
 * Selectable tint the text using the four colours held by the parent MainMenuBrain.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuItemBrain : MonoBehaviour
{
    MainMenuBrain menu;
    Selectable sel;

    Text text;

    [Header("Used in Awake")] public string labelname;
    public string controllertype;

    bool initialized;

    public Selectable SELECTABLE
    {
        get
        {
            if (sel == null)
            {
                sel = GetComponent<Selectable>();
            }
            return sel;
        }
    }

    public Text TEXT
    {
        get
        {
            if (text == null)
            {
                text = GetComponentInChildren<Text>();
            }
            return text;
        }
        set { text = value; }
    }

    void Awake()
    {
        // Reading SELECTABLE here also fills sel, which LoadColorschemeFromMenu uses directly.
        if (SELECTABLE != null && TEXT != null)
        {
            initialized = true;
        }
    }

    void Start()
    {
        if (initialized) {
            menu = GetComponentInParent<MainMenuBrain>();

            SELECTABLE.transition = Selectable.Transition.ColorTint;
            // Tinting the text instead of a background image makes the label itself change colour.
            SELECTABLE.targetGraphic = TEXT;

            LoadColorschemeFromMenu();
        }
    }

    void LoadColorschemeFromMenu()
    {
        ColorBlock cb = new ColorBlock();

        cb.normalColor = menu.clr_normalcolor;
        cb.highlightedColor = menu.clr_highlighted;
        cb.pressedColor = menu.clr_pressed;
        cb.disabledColor = menu.clr_disabled;
        cb.colorMultiplier = 1f;

        // Fixed 0.1 s fade between tint states, with no extra brightening from the multiplier.
        cb.fadeDuration = 0.1f;

        sel.colors = cb;
    }

}
