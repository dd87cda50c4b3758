/*
 * Runs the credits sequence as a chain of coroutines. Start silences the playlist, cleans up
 * objects, keeps this object alive across scene loads, fades in, starts the audio and then scrolls
 * the content up. When the scroll ends, End fades the audio out, turns the screen white and loads
 * the main menu. The teleporter's load event then fades the screen back and destroys this object,
 * and OnDestroy removes that event handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using static PlaylistControllers;

public class Credits : MonoBehaviour
{
    [SerializeField]
    private RectTransform content;
    [SerializeField]
    private CanvasGroup contentGroup;
    [SerializeField]
    private RectTransform viewport;
    [SerializeField]
    private CanvasGroup mainCanvasGroup;

    [SerializeField]
    private float scrollSpeed;

    [SerializeField]
    private List<string> cleanupWhitelist;
    [SerializeField]
    private List<string> cleanupBlackList;

    [SerializeField]
    private GameObject audioContainer;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioMixer mixer;

    [SerializeField]
    private string musicParam;
    [SerializeField]
    private string sfxParam;
    [SerializeField]
    private string ambienceParam;

    private ScreenFade creditsFade;

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine; the two-second waits space out the fade-in,
    /// the audio start and the scroll start.
    /// </summary>
    private IEnumerator Start()
    {
        SwitchMusicPlaylist();

        CleanUtility.Clean( cleanupWhitelist, cleanupBlackList );
        // Without this, loading the main menu in End would destroy this object before
        // HandleLevelWasLoaded could fade the screen back.
        DontDestroyOnLoad( gameObject );
        creditsFade = ScreenFade.Create( "creditsFade", true, 10 );

        ScreenFade.FadeAlpha( 1.0f, 0.0f, 1.0f, Color.white );
        yield return new WaitForSeconds( 2.0f );

        PlayAudio();

        yield return new WaitForSeconds( 2.0f );

        PutAtBottom();
        StartCoroutine( Scroll( scrollSpeed ) );
    }

    private void SwitchMusicPlaylist()
    {
        MusicController.ChangePlaylist( "Silence", true );
    }

    private void OnDestroy()
    {
        Teleporter teleporter = Singleton<Teleporter>.Instance;

        if ( teleporter != null )
        {
            teleporter.OnLevelWasLoadedRaw -= OnLevelWasLoadedRaw;
        }
    }

    private void PlayAudio()
    {
        float time = 10.0f;
        StartCoroutine( Extensions.FadeAudioMixerVolume( musicParam, 0.0001f, 1.0f, time ) );
        StartCoroutine( Extensions.FadeAudioMixerVolume( sfxParam, 0.0001f, 1.0f, time ) );
        StartCoroutine( Extensions.FadeAudioMixerVolume( ambienceParam, 0.0001f, 1.0f, time ) );
        audioSource.Play();
    }

    private void PutAtBottom()
    {
        // Moves the content down by the viewport's rect y offset, less 50: a viewport rect y of
        // -540 gives an anchored y of -490.
        content.anchoredPosition = new Vector2( 0, -Mathf.Abs( viewport.rect.y ) + 50.0f );
        contentGroup.alpha = 1.0f;
    }

    private void End()
    {
        // The handler is added only once the scroll has finished, so scene loads during the
        // credits do not reach it.
        Singleton<Teleporter>.Instance.OnLevelWasLoadedRaw += OnLevelWasLoadedRaw;

        // With zero fade time the screen turns white at once, and the unscaled wait that follows
        // ends immediately.
        float camFadeTime = 0.0f;

        StartCoroutine( this.Chain(
            audioSource.FadeAudioSourceVolume( 1.0f, 0.0f, 15.0f ),
            Extensions.Wait( 2.0f ),
            Extensions.Action( () => {
                Destroy( audioContainer );
                creditsFade.Fade( 0.0f, 1.0f, camFadeTime, Color.white );
            } ),
            Extensions.WaitUnscaled( camFadeTime ),
            Extensions.Action( () => {
                mainCanvasGroup.alpha = 0.0f;

                List<string> emptyList = new List<string>();
                CleanUtility.Clean( emptyList, emptyList );

                SceneManager.LoadScene( "mainmenu" );
            } )
        ) );
    }

    private IEnumerator Scroll( float speed )
    {
        // Travel time is distance over speed: a content rect y of -3000 at speed 100 gives a 30
        // second scroll.
        float scrollDist = Mathf.Abs( content.rect.y );
        float enterTime = Time.time;
        float percentage = 0.0f;
        float transitionTime = scrollDist/speed;

        Vector3 start = content.anchoredPosition;
        Vector3 end = new Vector3( content.anchoredPosition.x, Mathf.Abs( content.rect.y ) + 50.0f );

        while ( percentage < 1.0f )
        {
            float timeSinceStart = Time.time - enterTime;
            percentage = timeSinceStart/transitionTime;
            // Vector3.Lerp clamps its factor to one, so the last frame, where percentage can pass
            // 1, lands exactly on end.
            content.anchoredPosition = Vector3.Lerp( start, end, percentage );
            yield return 0.0f;
        }

        End();
    }

    private void OnLevelWasLoadedRaw( Scene scene )
    {
        StartCoroutine( HandleLevelWasLoaded( scene ) );
    }

    private IEnumerator HandleLevelWasLoaded( Scene scene )
    {
        // The two yields delay the fade by two frames after the load event fires.
        yield return 0.0f;
        yield return 0.0f;

        if ( scene.name == "mainmenu" )
        {
            float camFadeTime = 2.0f;
            StartCoroutine( this.Chain(
                Extensions.Action( () => {
                    creditsFade.Fade( 1.0f, 0.0f, camFadeTime, Color.white );
                } ),
                Extensions.WaitUnscaled( camFadeTime ),
                Extensions.Action( () => {
                    creditsFade.Destroy();
                    Destroy( gameObject );
                } )
            ) );
        }
    }
}
