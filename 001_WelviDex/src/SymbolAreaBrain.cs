/*
 * Fades a canvas group of symbols in when the map shows and out when it hides, and key 4 toggles
 * it as well. Alpha approaches 1 at rate 3 and 0 at rate 6 per unscaled second, so it hides faster
 * than it shows. Hiding also deactivates every symbol in the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Quests;

public class SymbolAreaBrain : MonoBehaviour {
    private CanvasGroup group;

    public List<UnlockableSymbolBrain> symbols;

    private bool activated;

    private Vector2 startpos;

    public Map map;
    public Vector2 fadedirection;
	// Use this for initialization
	void Start () {
		group = GetComponent<CanvasGroup>();
        symbols = new List<UnlockableSymbolBrain>();
        map.OnHide += Hide;
        map.OnShow += Show;
	}
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKeyDown("4"))
        {
            if (activated == false)
            {
                Show();
            } else
            {
                Hide();
            }
        }
        

        if(activated)
        {
            group.alpha = Mathf.Lerp(group.alpha, 1, 3* Time.unscaledDeltaTime);
            
        } else
        {
            group.alpha = Mathf.Lerp(group.alpha, 0, 6 * Time.unscaledDeltaTime);
        }
	}

    void Show()
    {
        activated = true;
    }

    void Hide()
    {
        activated = false;
        // Walks the list built since Start, so only symbols added to it at runtime are deactivated
        // here.
        foreach(var item in symbols)
        {
            item.Deactivate();
        }
    }
}
