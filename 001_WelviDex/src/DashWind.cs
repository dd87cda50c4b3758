/*
 * Emits pooled wind-trail particles across a square patch around the object while the player is
 * within 500 units, and switches a player between Flying and FlyDash on entering and leaving its
 * trigger. Start samples the patch points once. Update steps through them at spawnRate intervals
 * and turns each into a world position with a random depth. In binary mode the object turns 180
 * degrees so its forward points away from the player's side, at most once per flipRate seconds.
 */
using System.Collections.Generic;
using System.Linq;
using WelviDex;
using WelviDex.Extensions;
using WelviDex.Logger;
using UnityEngine;

public class DashWind : MonoBehaviour
{
    [SerializeField]
    private bool binary = false;

    [SerializeField]
    private GameObject pooledTrail;

    [SerializeField]
    public WindTrailConfig config;

    [SerializeField]
    private float flipRate = 5f;
    /// <summary>
    /// Starts at 0, so the first flip can happen once Time.time passes flipRate.
    /// </summary>
    private float lastFlip;
    [SerializeField]
    private float spawnRate = 0.1f;
    [SerializeField]
    private float spawnSize = 1f;
    [SerializeField]
    private float spawnDepth = 1f;
    [SerializeField]
    private float trailSpacing = 0.5f;
    [SerializeField]
    private Vector3 localSpawnOffset = Vector3.zero;
    /// <summary>
    /// Starts at 0, so the first trail spawns once Time.time exceeds spawnRate.
    /// </summary>
    private float lastSpawn;

    private bool isFlipped;
    private Vector3 startForward;

    private int posIndex;
    private List<Vector2> points;
    private bool shouldEmit;
    private bool hasEnoughPoints;

    private bool ShouldSpawn { get { return Time.time > lastSpawn + spawnRate; } }

    private void Start()
    {
        // Samples points in a spawnSize-by-spawnSize square, kept trailSpacing apart.
        PoissonDiscSampler sampler = new PoissonDiscSampler(spawnSize, spawnSize, trailSpacing);
        this.points = sampler.Samples().ToList();

        hasEnoughPoints = true;
        // With fewer than two points, Update returns early and no trails are ever spawned.
        if (points.Count < 2)
        {
            hasEnoughPoints = false;
            WelviDex.Logger.Logger.Log("Insufficient amount of points generated for spawning particles.");
        }
        else
        {
            // Captured before any flip, so the side test in Update always measures against the
            // original facing.
            startForward = transform.forward;
        }
    }

    private void Update()
    {
        if (Player.Instance == null)
        {
            return;
        }

        if (hasEnoughPoints == false)
        {
            return;
        }

        // Distance is rechecked only every fifth frame, and shouldEmit keeps its last value
        // between checks. The test compares sqrMagnitude with 250000 (500 squared), which avoids a
        // square root.
        if (Time.frameCount % 5 == 0)
        {
            shouldEmit = (Player.Instance.CachedTransform.position - transform.position).sqrMagnitude < (500 * 500);
        }

        if (shouldEmit)
        {
            if (binary)
            {
                Vector3 playerDiff = (Player.Instance.CachedTransform.position - transform.position).normalized;

                float playerDot = Vector3.Dot(playerDiff, startForward);

                // If the player is in front of the original facing and the object isn't flipped,
                // it turns around. If the player is behind and it is flipped, it turns back.
                // Either way, forward ends up pointing away from the player.
                if (playerDot > 0 && isFlipped == false && Time.time > lastFlip + flipRate)
                {
                    Flip();
                }
                else if (playerDot < 0 && isFlipped && Time.time > lastFlip + flipRate)
                {
                    Flip();
                }
            }

            if (ShouldSpawn)
            {
                SpawnTrail(GetWorldSpaceCoords(points[posIndex]), transform.rotation);

                // The index wraps at Count - 1. With 4 points it runs 0, 1, 2, 0, so it covers
                // indices 0 through Count - 2.
                posIndex = (int)Mathf.Repeat(posIndex + 1, this.points.Count - 1);
            }
        }
    }

    private void Flip()
    {
        transform.rotation *= Quaternion.Euler(0, 180, 0);
        isFlipped = !isFlipped;
        lastFlip = Time.time;
    }

    private void SpawnTrail(Vector3 position, Quaternion rotation)
    {
        var particle = Singleton<ObjectPool>.Instance.GetObjectForType(pooledTrail.name, true);

        // When the pool returns nothing, lastSpawn is left unchanged, so the spawn is retried on
        // the next frame.
        if (particle == null)
        {
            return;
        }

        particle.transform.rotation = rotation;
        particle.transform.position = position;

        var windTrail = particle.GetComponent<WindTrail>();

        if (windTrail != null)
        {
            // The config is set before Revive so the revived trail starts with this emitter's
            // settings.
            windTrail.WindTrailConfig = config;
            windTrail.Revive();
        }

        lastSpawn = Time.time;
    }

    private Vector3 GetWorldSpaceCoords(Vector2 sampledPoint)
    {
        // Centres the sampled square on the object and adds a random offset of ±spawnDepth/2 along
        // the current forward. For example, with spawnSize 1 the point (0.2, 0.7) becomes a local
        // offset of (-0.3, 0.2), plus localSpawnOffset.
        return transform.position
                        + transform.forward * (UnityEngine.Random.Range(0f, this.spawnDepth) - (spawnDepth * 0.5f))
                        + transform.LocalToWorld(new Vector3(sampledPoint.x, sampledPoint.y, 0), TransformType.Direction)
                        + transform.LocalToWorld(localSpawnOffset, TransformType.Direction)
                        - transform.LocalToWorld(new Vector3(spawnSize * 0.5f, spawnSize * 0.5f, 0), TransformType.Direction);
    }

    private void OnTriggerEnter(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            // Only a Flying player is switched to FlyDash. Players in other states pass through
            // unchanged.
            if (player.IsInState("Flying"))
            {
                player.Visitor.ChangeState("FlyDash");
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        Player player = other.GetComponent<Player>();
        if (player != null)
        {
            // On exit only FlyDash is reverted, so a state the player changed into inside the
            // trigger is kept.
            if (player.IsInState("FlyDash"))
            {
                player.Visitor.ChangeState("Flying");
            }
        }
    }
}
