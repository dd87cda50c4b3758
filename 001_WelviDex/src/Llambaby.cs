/*
 * Baby llama that trails a leader through FollowLeader. By default it follows its llama leader,
 * and it switches to the player while the player is within 15 units and in the Human state. Each
 * frame it measures its squared distance to the player, lets animator events fire only when near,
 * chooses walk or run speed from its distance to the leader, and passes its velocity to the
 * animator. Switching to the player sets an achievement, raises pClose, enables heart particles
 * and may play a proximity sound.
 */
using WelviDex.Achievements;
using WelviDex.Extensions;
using UnityEngine;

[RequireComponent(typeof(FollowLeader))]
public class Llambaby : Animal
{
    #region Fields

    [SerializeField]
    private GameObject llambaLeader = default;

    [SerializeField]
    private ParticleSystem heartParticles = default;

    [SerializeField]
    private string achievement = default;

    [SerializeField]
    private Animator animator = default;

    [SerializeField]
    private string playerProximityAudio = default;

    [SerializeField]
    private float animatorEventRange = 15f;

    [SerializeField]
    private float walkSpeed = 0.6f;

    [SerializeField]
    private float runSpeed = 4.8f;

    [SerializeField]
    private float runSpeedThreshold = 8f;

    [SerializeField]
    private float walkSpeedThreshold = 4f;

    /// <summary>
    /// Read only once, in Start. If Player.Instance is null then, Update returns early for the rest
    /// of this object's life.
    /// </summary>
    private Player player = default;

    private FollowLeader followLeader = default;

    private Transform cachedTransform = default;

    /// <summary>
    /// Squared so comparisons skip a square root. All thresholds are squared to match.
    /// </summary>
    private float sqrDistanceToPlayer = default;

    private IAchievementHandler achievementHandler = default;

    #endregion

    #region Unity Messages

    void Awake()
    {
        cachedTransform = transform;
        // Resolved in Awake so ChangeLeader can set the achievement without a lookup each time.
        achievementHandler = ServiceLocator.Resolve<IAchievementHandler>();
    }

    protected void Start()
    {
        player = Player.Instance;
        followLeader = GetComponent<FollowLeader>();

        followLeader.Leader = llambaLeader;

        if (heartParticles != null)
            heartParticles.SetEmissionRate(UnityEngine.Random.Range(1f, 3f));

        SetParticles(false);
    }

    public void Update()
    {
        if (player == null)
        {
            return;
        }

        sqrDistanceToPlayer = (transform.position - player.CachedTransform.position).sqrMagnitude;

        UpdateAnimator();
        UpdateLeader();
        UpdateSpeed();

        animator.SetFloat("agentVelocity", followLeader.Velocity.magnitude);
    }
    #endregion

    private void UpdateAnimator()
    {
        // Animation events fire only within animatorEventRange, which at 15 means
        // sqrDistanceToPlayer below 225.
        animator.fireEvents = sqrDistanceToPlayer < (animatorEventRange * animatorEventRange);
    }

    private void UpdateSpeed()
    {
        // At 8 units or more it runs and under 4 it walks. In between, for example at 6 units
        // (squared 36), the previous speed is kept.
        if (followLeader.SqrDistanceToLeader >= runSpeedThreshold * runSpeedThreshold)
        {
            followLeader.Speed = runSpeed;
        }
        else if (followLeader.SqrDistanceToLeader < walkSpeedThreshold * walkSpeedThreshold)
        {
            followLeader.Speed = walkSpeed;
        }
    }

    private void UpdateLeader()
    {
        // 225 is 15 squared, so the switch distance is 15 units.
        float sqrMax = 225;
        if (followLeader.Leader == player.gameObject)
        {
            if (sqrDistanceToPlayer > sqrMax || !player.IsInState("Human"))
            {
                ChangeLeader(llambaLeader);
            }
        }
        else if (followLeader.Leader == llambaLeader)
        {
            if (sqrDistanceToPlayer <= sqrMax && player.IsInState("Human"))
            {
                ChangeLeader(player.gameObject);
            }
        }
    }

    private void ChangeLeader(GameObject target)
    {
        bool following = target == player.gameObject;
        if (following)
        {
            // Called on every switch to the player, not only the first.
            achievementHandler.SetAchievement(achievement);

            animator.SetFloat("pClose", 1f);
            SetParticles(true);

            // Skipped when no sound name is assigned.
            if (!string.IsNullOrEmpty(playerProximityAudio))
                DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtTransformAndForget(playerProximityAudio, transform);
        }
        else
        {
            animator.SetFloat("pClose", 0f);
            SetParticles(false);
        }

        followLeader.Leader = target;

        // The idle offset is cleared only when the player becomes the leader. Returning to
        // llambaLeader keeps whatever offset is current.
        if (following)
            followLeader.IdleOffset = Vector3.zero;
    }

    private void SetParticles(bool value)
    {
        if (heartParticles != null)
        {
            heartParticles.EnableEmission(value);
        }
    }

    public void RandomIdle()
    {
        // The int Range excludes 4, so idleAnim gets 1, 2 or 3.
        int idleSelector = Random.Range(1, 4);
        animator.SetFloat("idleAnim", idleSelector);
    }
}
