/*
 * Rewards the achievement when the player touches this trigger, optionally only while grounded,
 * then disables the collider so it fires once.
 */
using UnityEngine;

public class RewardAchievementTrigger : RewardAchievement{

    [SerializeField] private bool requireGrounded;

    private Collider collider;
   
    protected override void Start()
    {
        base.Start();
        collider = GetComponent<Collider>();
    }

    /// <summary>
    /// With requireGrounded set, a player who enters while airborne is rewarded on the first
    /// physics step inside where they are grounded.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {   
        if (requireGrounded)
        {
            Player player = other.GetComponent<Player>();
            if(player != null && player.Grounded)
            {
                DoReward();
            }
        }
    }

    public void OnTriggerEnter(Collider other)
    {
        
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            if (requireGrounded)
            {
                if (player.Grounded)
                {
                    DoReward();
                }
            }
            else
            {
                DoReward();
            }
        }
    }

    private void DoReward()
    {
        Reward();
        // Disabling the collider stops further enter and stay calls.
        collider.enabled = false;
    }
}
