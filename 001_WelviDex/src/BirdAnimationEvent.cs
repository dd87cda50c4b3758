/*
 * Plays bird_flap through MasterAudio when Flap is called, at most once per 0.1 second cooldown.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

public class BirdAnimationEvent : MonoBehaviour
{
    private Timer flapTimer;
    private float flapCooldown = .1f;

    void Start()
    {
        flapTimer = new Timer(flapCooldown);
        flapTimer.Start();
    }

    void Update()
    {
        
    }

    public void Flap()
    {
        if(flapTimer.IsDone())
        {
            // The sound follows the player's cached transform, not this bird's.
            MasterAudio.PlaySound3DFollowTransformAndForget("bird_flap", Player.Instance.CachedTransform);
            flapTimer = new Timer(flapCooldown);
            flapTimer.Start();
        }
    }
}
