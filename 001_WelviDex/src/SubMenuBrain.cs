/*
 * Animates one submenu panel of a MainMenuBrain. Each frame it places the panel at an offset
 * derived from its canvas group alpha, and fades alpha toward 1 while the panel is showing or
 * behind, and toward 0 otherwise. SHOWING and BEHIND switch interactivity, and SHOWING fires
 * OnShow or OnHide only on a real change of state. On hide the panel remembers the selected item
 * and picks a slide direction by comparing its depth, the count of parents, with the current
 * submenu's depth. On show it reselects the remembered item and refreshes the slider and toggle
 * setters of its items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using TMPro;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.Serialization;

public class SubMenuBrain : MonoBehaviour
{
    public Vector2 fadedirection = new Vector2(1,0);

    public SubMenuBrain parent;
    private MainMenuBrain mainmenu;
    public Vector2 offset = Vector2.zero;
    public bool hidePreviousSubmenu = true;

    private CanvasGroup canvasgroup;
    private RectTransform rect;
    private List<MenuItemBrain> items;
    private MenuItemBrain currentitem;
    private float fadeoffset = 100;
    private int depthindex;
    private int fadedirectionmod;
    private bool hidden = false;
    private float behindoffset = 0;

    //TWEAKING

    private float fadeLerpZ = 6;


    //PROPERTIES
    public CanvasGroup GROUP
    {
        get
        {
            if(canvasgroup == null)
            {
                canvasgroup = GetComponent<CanvasGroup>();
            }
            return canvasgroup;
        }
    }

    public bool BEHIND
    {
        get
        {
            // A panel is behind when it is showing but not interactable. The setter only changes
            // the group flags, so setting BEHIND false on a showing panel makes it interactive
            // again.
            return SHOWING && !GROUP.interactable;
        }
        set
        {
            GROUP.interactable = !value;
            GROUP.blocksRaycasts = !value;
        }
    }

    public bool SHOWING
    {
        get
        {
            return !hidden;
        }
        set
        {
            // Events fire before the group flags and hidden are updated, and only when the value
            // actually changes.
            if(!SHOWING && value)
            {
                if(OnShow != null)
                    OnShow.Invoke();
            }

            if (SHOWING && !value)
            {
                if (OnHide != null)
                    OnHide.Invoke();
            }
            GROUP.interactable = value;
            GROUP.blocksRaycasts = value;
            hidden = !value;
        }
    }

    public bool FULLYVISIBLE
    {
        get
        {
            return GROUP.alpha > 0.95f;
            
        }

      
    }

    public float ALPHA
    {
        get
        {
            return GROUP.alpha;
        }
    }

    public List<MenuItemBrain> MENUITEMS
    {
        get
        {
            // The list is rebuilt whenever it is empty, so a submenu without items searches its
            // children on every access.
            if (items == null  || items.Count <= 0)
            {
                items = new List<MenuItemBrain>();
                var array = GetComponentsInChildren<MenuItemBrain>();
                foreach (var item in array)
                {
                    items.Add(item);
                }
            }
            return items;
        }
    }

    public RectTransform RECT
    {   
        get
        {
            if(rect == null)
            {
                rect = GetComponent<RectTransform>();
            }
            return rect;
        }
    }

    public Vector2 POSITION
    {
        get
        {
            
            // Distance grows as alpha falls. At alpha 1 with no behind offset it is 0, and at
            // alpha 0 it is 100 in the sign of fadedirectionmod. With a behind offset of 3 and
            // alpha 1 it is (1-(1-3))*100 = 300.
            float fadedistance = (1-(GROUP.alpha - behindoffset)) * fadeoffset * fadedirectionmod;
            return (fadedirection * fadedistance) + offset;
        }
    }

    public event UnityAction OnShow;
    public event UnityAction OnHide;

    private void Awake()
    {
        // The laid-out position becomes the resting offset that POSITION adds to.
        offset = RECT.anchoredPosition;
        fadedirectionmod = 1;
        mainmenu = GetComponentInParent<MainMenuBrain>();
        OnHide += CalcFadeDirection;
        OnHide += RememberCurrentlySelectedItem;
        OnShow += MarkCurrentItem;
        OnShow += ResetAllSettings;
        CalculateDepth();
    }

	// Update is called once per frame
    void Update() {

        // Position follows alpha, so a fade also slides the panel.
        RECT.localPosition = POSITION;


        float desiredalpha = 0;
        if (SHOWING || BEHIND)
        {
            desiredalpha = 1;
        }

        
        // Snaps once within 0.01, because the lerp only closes a fraction of the gap each frame
        // and would otherwise never finish.
        if (Mathf.Abs(GROUP.alpha - desiredalpha) < 0.01f)
        {
            GROUP.alpha = desiredalpha;
        }
        else
        {
            GROUP.alpha = Mathf.Lerp(GROUP.alpha, desiredalpha, fadeLerpZ * Time.unscaledDeltaTime);
            // A fade-out also snaps to 0 below 0.025 and clears the behind offset, so the next
            // show starts from the normal slide distance.
            if (desiredalpha == 0 && GROUP.alpha < 0.025f)
            {
                GROUP.alpha = 0;
                behindoffset = 0;
            }

        }


        if(BEHIND)
        {
            // A panel that is behind drifts toward an offset of 3, which pushes it about 300 units
            // along its fade direction.
            behindoffset = Mathf.Lerp(behindoffset, 3f, fadeLerpZ * Time.unscaledDeltaTime);
        }
        
    }

    private void CalculateDepth()
    {
        
        // Depth counts parent links: a top-level submenu is 0 and its child is 1.
        SubMenuBrain threshold = parent;
        depthindex = 0;
        while(threshold != null)
        {
            depthindex++;
            threshold = threshold.parent;
        }
        
    }

    public void FadeToRight()
    {
        fadedirectionmod = -1;
    }

    public void CalcFadeDirection()
    {
        // When the main menu's current submenu is deeper than this one, the panel slides with sign
        // -1, otherwise with +1.
        if (mainmenu.CURRENTSUBMENU.depthindex >  depthindex)
        {
            fadedirectionmod = -1;
           

        } else
        {
            fadedirectionmod = 1;


        }
    }

    private void RememberCurrentlySelectedItem()
    {
        var currselect = EventSystem.current.currentSelectedGameObject;

        foreach (var item in MENUITEMS)
        {
            if(item.gameObject == currselect)
            {
                currentitem = item;
            }
        }

        // If no item matches the selection, the earlier remembered item stays. The first item is
        // used when none is remembered or when the remembered one is a back button.
        if (currentitem == null || currentitem.controllertype == "back_button")
        {
            currentitem = MENUITEMS[0];
        }
    }

    private void MarkCurrentItem()
    {
        // Clears the behind offset so a returning panel doesn't stay pushed aside.
        behindoffset = 0;
        if (currentitem == null)
        {
            currentitem = MENUITEMS[0];
        }

        EventSystem.current.SetSelectedGameObject(currentitem.gameObject);
    }

    public void UpdateGameSettings()
    {
        foreach (var item in MENUITEMS)
        {
        }
    }

    void ResetAllSettings()
    {

        foreach(var item in MENUITEMS)
        {
            // Calls UpdateValue on any slider or toggle setter found on each item.
            if(item.GetComponent<SliderSetter>())
            {
                item.GetComponent<SliderSetter>().UpdateValue();
            }

            if (item.GetComponent<ToggleSetter>())
            {
                item.GetComponent<ToggleSetter>().UpdateValue();
            }
        }
    }

}
