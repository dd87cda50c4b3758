/*
 * Shows announcements from the Announcer singleton in a text box. When an announcement starts, it
 * sets the text, translating it first if the announcement is flagged as localized, and plays the
 * up animation. When it finishes, it plays the down animation. Handlers are added in OnEnable and
 * Start and removed in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventBox : MonoBehaviour
{
    private Animator animator;

    [SerializeField]
    private Text text;

    private void Start()
    {
        // Start subscribes again after OnEnable, removing any earlier copy first so each
        // announcement reaches these handlers once.
        Singleton<Announcer>.Instance.Init();
        Singleton<Announcer>.Instance.OnAnnounceStart -= OnAnnounceStart;
        Singleton<Announcer>.Instance.OnAnnounceFinish -= OnAnnounceFinish;
        Singleton<Announcer>.Instance.OnAnnounceStart += OnAnnounceStart;
        Singleton<Announcer>.Instance.OnAnnounceFinish += OnAnnounceFinish;
        animator = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        Singleton<Announcer>.Instance.Init();
        Singleton<Announcer>.Instance.OnAnnounceStart += OnAnnounceStart;
        Singleton<Announcer>.Instance.OnAnnounceFinish += OnAnnounceFinish;
    }

    private void OnDisable()
    {
        Singleton<Announcer>.Instance.OnAnnounceStart -= OnAnnounceStart;
        Singleton<Announcer>.Instance.OnAnnounceFinish -= OnAnnounceFinish;
    }

    private void OnAnnounceStart(AnnouncerDataObject dataObject)
    {
        // Localized announcements are passed through the translator first; plain ones are shown
        // exactly as given.
        if(dataObject.IsLocalized)
        {
            text.text = LocalizationUtility.Translate(dataObject.Text);
        }
        else
        {
            text.text = dataObject.Text;
        }

        // An announcement can arrive after OnEnable subscribes but before Start fetches the
        // animator, so the animation is skipped while the animator is still null.
        if(animator != null)
        {
            animator.Play("EventUp");
        }
    }

    private void OnAnnounceFinish()
    {
        if(animator != null)
        {
            animator.Play("EventDown");
        }
    }
}
