using System;
using Quests;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Shows one map symbol only once its quest reference is satisfied. Awake builds an unlock
/// predicate from the quest mode, Start hooks the map's show and hide events, and Update fades the
/// image alpha and slides the symbol toward its start position. On map show the symbol activates if
/// it is unlocked. It fades in again only after it has fully faded out, because fade-in needs
/// wasgone, which FadeOut sets only once alpha reaches 0. Fade-in is staggered by the symbol's
/// sibling index.
/// </summary>
public class UnlockableSymbolBrain : MonoBehaviour {

    [SerializeField]
    private QuestReference quest;

    private Func<bool> unlockedPredicate;

    private Image img;

    private RectTransform rect;

    private Map map;

    private Vector2 startposition;

    private float alpha;

    private float fadeinwait;
    
    [Header("TWEAKING")]
    public Vector2 fadeindirection = new Vector2(0,1);
    public Vector2 fadeoutdirection = new Vector2(0, 1);
    public float maxAlpha = 1;
    public float movingZ = 2;

    public float fadeinspeed = 1;

    public float fadeoutspeed = 0.5f;

    public float movedistance = 50;

    private float siblingindex;

    public float siblingindexmod = 0.3f;

    private bool active;

    private bool wasgone;


    //PROPERTIES
    public bool ACTIVE
    {
        get { return active; }

    }

    /// <summary>
    /// False when no predicate was built, for example for a quest mode other than the two handled
    /// in Awake.
    /// </summary>
    protected bool Unlocked => UnlockedPredicate != null && UnlockedPredicate();



    public Func<bool> UnlockedPredicate { get => unlockedPredicate; protected set => unlockedPredicate = value; }

    public void Awake() {
        if (quest.Mode == QuestReference.QuestMode.QuestAction)
        {
            UnlockedPredicate = () => { return QuestManager.IsQuest(quest); };

        }
        else if (quest.Mode == QuestReference.QuestMode.GraphAction)
        {
            UnlockedPredicate = () => {
                return QuestManager.IsOn(quest); };

        }
    }

    // Use this for initialization
    void Start () {
        siblingindex = transform.GetSiblingIndex();
        rect = GetComponent<RectTransform>();
        img = GetComponent<Image>();
        map = transform.root.GetComponentInChildren<Map>();
        startposition = rect.anchoredPosition;
        alpha = 0;
        map.OnHide += OnMapHide;
        map.OnShow += OnMapShow;
        Deactivate();
    }
	
	// Update is called once per frame
	void Update () {
        Vector2 movedir = Vector2.zero;
		if(active && wasgone)
        {
            movedir = fadeindirection.normalized * movedistance;
            
            FadeIn();
            



        }   else
        {
            movedir = fadeoutdirection.normalized * movedistance;
            FadeOut();
            
        }

        // The offset shrinks as alpha rises. At alpha 0 the target is 50 units along the
        // direction, and at maxAlpha it is the start position. The lerp eases toward that target
        // at rate movingZ.
        rect.anchoredPosition = Vector2.Lerp(rect.anchoredPosition, startposition + movedir * (maxAlpha - alpha), movingZ * Time.unscaledDeltaTime);
        SetImageAlpha();
    }

    void FadeIn()
    {
        if (alpha < maxAlpha )
        {

            // Stagger: the symbol waits siblingindex times siblingindexmod seconds before alpha
            // rises. For example, index 3 with 0.3 waits 0.9 s.
            if(fadeinwait > (siblingindex * siblingindexmod))
            {
                alpha += Time.unscaledDeltaTime * fadeinspeed;
                if (alpha > maxAlpha)
                {
                    alpha = maxAlpha;
                }
            } else
            {
                fadeinwait += Time.unscaledDeltaTime;
            }
           
            
        }
    }

    void FadeOut()
    {
        // The accumulated wait is spent first, so alpha only starts dropping once it reaches 0.
        // When alpha is 0 the symbol counts as gone.
        if (fadeinwait > 0)
        {
            fadeinwait -= Time.unscaledDeltaTime;
        }
         else if(alpha > 0)
        {
            alpha -= Time.unscaledDeltaTime * fadeoutspeed;
        }
        else
        {
            wasgone = true;
        }
    }

    void OnMapShow()
    {
    
        Activate();
    }
     void OnMapHide()
     {
        Deactivate();
        // Setting the wait after deactivating holds the fade-out for siblingindexmod seconds
        // before alpha starts to fall.
        fadeinwait = siblingindexmod;
     }

    public void Activate()
    {
        if(active == false)
        {
            // The unlock state is checked only when Activate is called, so a symbol unlocked while
            // the map is open appears on the next show.
            if(Unlocked)
            {
                active = true;
            }
            
        }
       
    }

    public void Deactivate()
    {
        active = false;
        wasgone = false;
    }

    void SetImageAlpha()
    {
        // Clamping before the colour write keeps alpha within 0 to maxAlpha, since FadeOut can
        // push it below 0.
        alpha = Mathf.Clamp(alpha, 0, maxAlpha);
        img.color = new Color(img.color.r, img.color.g, img.color.b, alpha);
    }

   
}
