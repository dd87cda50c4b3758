/*
 * Rewards the achievement when the assigned cinema player starts or finishes, depending on the two
 * flags.
 */
using UnityEngine;

public class RewardAchievementCinemaPlayer: RewardAchievement
{
    [SerializeField] private CinemaPlayer cinemaPlayer;
    [SerializeField] private bool rewardOnStarted;
    [SerializeField] private bool rewardOnFinished = true;

    protected override void Start()
    {
        // Without a cinema player nothing subscribes and no reward is given.
        if (cinemaPlayer == null)
            return;
        if(rewardOnStarted)
            cinemaPlayer.OnStartedPlaying += CinemaPlayerStarted;
        if (rewardOnFinished)
            cinemaPlayer.OnFinishedPlaying += CinemaPlayerFinished;
    }

    private void CinemaPlayerStarted()
    {
        Reward();
        // Unsubscribing after the first call grants the reward only once per event.
        cinemaPlayer.OnStartedPlaying -= CinemaPlayerStarted;
    }

    void CinemaPlayerFinished(bool b)
    {
        Reward();
        cinemaPlayer.OnFinishedPlaying -= CinemaPlayerFinished;
    }
}
