/*
 * On Start, spawns one frostEffects instance at the player's position and sets the target of its
 * FollowObject, obtained through GetOrAddComponent, to the player's transform.
 */
using WelviDex.Extensions;
using UnityEngine;

public class PlayerFrostEffects : MonoBehaviour {
    [SerializeField]
    private GameObject frostEffects;

    private void Start() {
        GameObject frostEffect = Instantiate(frostEffects, Player.Instance.CachedTransform.position, Quaternion.identity);

        FollowObject follow = frostEffect.GetOrAddComponent<FollowObject>();
        follow.target = Player.Instance.CachedTransform;
    }
}
