/*
 * When the cinematic finishes, sets the time scale back to 1 and switches the mixer to the named
 * snapshot. It then sends the "completedGame" analytics event, sets the achievement through the
 * handler resolved in Start, and has the Teleporter load "credits".
 */
using WelviDex.Achievements;
using UnityEngine;
using UnityEngine.Audio;
using WelviDex.Extensions;

public class EndCinematic : AbstractCinematic {
    public string achievementName;
    private IAchievementHandler achievementHandler;
    [SerializeField]
    private AudioMixer mixer;
    [SerializeField]
    private string mixerSnapshot;
    
    private void Start() {
        achievementHandler = ServiceLocator.Resolve<IAchievementHandler>();
    }
    
    protected override void OnFinishedPlaying(bool skipped) {

        Time.timeScale = 1;
        mixer.TransitionToSnapshot(mixerSnapshot, 1);
        // Track completion of game in analytics.
        AnalyticsDispatch.SendEvent("completedGame");
        achievementHandler.SetAchievement(achievementName);
        Singleton<Teleporter>.Instance.LoadLevel("credits", true, 0);
    }
}
