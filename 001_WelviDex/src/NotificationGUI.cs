/*
 * Shows short on-screen notices for connection changes, sign-outs and saving, one at a time. Each
 * event handler enqueues an action. Update runs the next queued action only while isShowing is
 * false; that action sets isShowing, fills in the text and starts a fade coroutine whose last step
 * clears isShowing again. A save start drops pending notices and stops the running coroutine, so
 * the saving notice shows next and stays until its promise settles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelviDex;
using WelviDex.Promises;
using WelviDex.SettingStorage;
using WelviDex.Storage;
using WelviDex.Users;
using TMPro;
using UnityEngine;

public class NotificationGUI : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI uiText;

    [SerializeField]
    private CanvasGroup group;

    [SerializeField]
    private CanvasGroup saveImageGroup;
    
    [SerializeField]
    private string savingTranslationKey;

    /// <summary>
    /// This gate for Update is true from the moment a queued action starts until its fade-out
    /// finishes.
    /// </summary>
    private bool isShowing;
    private IStorage storage;
    private ILifetimeService lifetimeService;

    private Coroutine showRoutine;
    /// <summary>
    /// Holds pending notices as deferred actions. The 3 is only the initial capacity.
    /// </summary>
    private Queue<Action> notifications = new Queue<Action>(3);

    public void Awake()
    {
        Hide();
    }

    public void Start()
    {
        storage = ServiceLocator.Resolve<IStorage>();
        storage.OnStartedSaving += OnStartedSaving;

        lifetimeService = ServiceLocator.Resolve<ILifetimeService>();
        lifetimeService.ConnectionStatusChanged += OnConnectionStatusChanged;

        UserServiceEvents.OnUserLoggedOut += OnUserLoggedOut;
    }

    private void OnDestroy()
    {
        storage.OnStartedSaving -= OnStartedSaving;
        lifetimeService.ConnectionStatusChanged -= OnConnectionStatusChanged;
        UserServiceEvents.OnUserLoggedOut -= OnUserLoggedOut;
    }

    private void Update()
    {
        if (notifications.Count > 0)
        {
            // A notice is on screen, so the queue is left untouched until it finishes.
            if (isShowing) return;

            // Dequeue the notification and run it.
            Action notification = notifications.Dequeue();
            if (notification != null)
            {
                notification();
            }
        }
    }

    private void OnConnectionStatusChanged(ConnectionStatus connectionStatus)
    {
        // Copy the translated value out.
        string value;
        switch (connectionStatus)
        {
            // An Unknown status produces no notice, and any value outside the three listed throws.
            case ConnectionStatus.Unknown:
                return;
            case ConnectionStatus.Offline:
                value = LocalizationUtility.Translate("NOTIFICATION_CONNECTION_LOST");
                break;
            case ConnectionStatus.Online:
                value = LocalizationUtility.Translate("NOTIFICATION_CONNECTION_ESTABLISHED");
                break;
            default:
                throw new ArgumentOutOfRangeException("connectionStatus", connectionStatus, null);
        }

        // Enqueue showing and update the text, which will need to
        // happen later when this notification is shown.
        notifications.Enqueue(() =>
        {
            isShowing = true;
            // Hides the save icon, which only the saving notice uses.
            saveImageGroup.alpha = 0f;
            uiText.text = value;

            // The notice takes 0.25 seconds to fade in, waits 3, then takes 0.25 to fade out, so
            // about 3.5 seconds pass before the last step clears isShowing.
            showRoutine = StartCoroutine(Extensions.Chain(this, new IEnumerator[]
            {
                Extensions.LerpFadeCanvasGroup(group, 0f, 1f, 0.25f),
                Extensions.WaitUnscaled(3f),
                Extensions.LerpFadeCanvasGroup(group, 1f, 0f, 0.25f),
                Extensions.Action(() =>
                {
                    isShowing = false;
                })
            }));
        });

    }

    private void OnUserLoggedOut(object sender, UserLoggedOutArgs e)
    {
        // We don't want to be notified of logging out, if we're actually
        // just changing users via the login method.
        if (Game.SessionStarted) return;

        // Uses the same layout and timing as the connection notice, with the signed-out text.
        notifications.Enqueue(() =>
        {
            isShowing = true;
            saveImageGroup.alpha = 0f;
            uiText.text = LocalizationUtility.Translate("NOTIFICATION_SIGNED_OUT");

            showRoutine = StartCoroutine(Extensions.Chain(this, new IEnumerator[]
            {
                Extensions.LerpFadeCanvasGroup(group, 0f, 1f, 0.25f),
                Extensions.WaitUnscaled(3f),
                Extensions.LerpFadeCanvasGroup(group, 1f, 0f, 0.25f),
                Extensions.Action(() =>
                {
                    isShowing = false;
                })
            }));
        });
    }

    private void OnStartedSaving(IPromise promise)
    {
        // Clear out any notifications, show the save one always.
        notifications.Clear();

        // Hide past ones.
        if (showRoutine != null)
        {
            // The flag is reset by hand because the stopped coroutine's final step will never run,
            // and Update would otherwise wait forever.
            isShowing = false;
            StopCoroutine(showRoutine);
        }

        notifications.Enqueue(() =>
        {
            uiText.text = LocalizationUtility.Translate(savingTranslationKey);
            isShowing = true;
            saveImageGroup.alpha = 1f;

            // Only a fade-in starts here, so the notice stays up until OnSaved runs for this
            // promise.
            showRoutine = StartCoroutine(Extensions.LerpFadeCanvasGroup(group, 0f, 1f, 0.25f));

            // Failure and success end the same way, so the saving notice is dismissed however the
            // promise settles.
            promise.Catch(x =>
            {
                // Just hide the notification.
                OnSaved();

            }).Done(OnSaved);
        });
    }
     

    private void OnSaved()
    {
        // Waits 1.5 seconds, fades out over 0.25, then hides the save icon and releases the gate.
        // showRoutine now refers to this chain, so a later save start can stop it.
        showRoutine = StartCoroutine(Extensions.Chain(this, new IEnumerator[]
        {
            Extensions.WaitUnscaled(1.50f),
            Extensions.LerpFadeCanvasGroup(group, 1f, 0f, 0.25f),
            Extensions.Action(() =>
            {
                saveImageGroup.alpha = 0f;
                isShowing = false;
            })
        }));
    }

    private void Hide()
    {
        if (group != null)
        {
            group.alpha = 0f;
        }
    }
    

}
