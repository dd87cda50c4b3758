/*
 * Sets the snow emission rate each frame from the red channel of winterTex at the player's world
 * position, sampled through WorldUtility.GetPixelWorld with worldSize. With no player, particle
 * system or texture, nothing changes.
 */
using UnityEngine;

public class SnowController : MonoBehaviour {
    #region Fields
    [Header("Texture Maps")]
    public Texture2D winterTex;
    public int minEmission;

    [Header("World Properties")]
    public float worldSize = 9020f;
    [Header("Snow Variables")]
    public int maxEmission = 1500;

    private ParticleSystem snowPS;

    private Color currentPixel;
    #endregion

    void Awake() {
        snowPS = GetComponent<ParticleSystem>();
    }

    void Update() {
        if(snowPS != null && winterTex != null) {
            if(Player.Instance == null) {
                return;
            }
            currentPixel = WorldUtility.GetPixelWorld(winterTex, Player.Instance.CachedTransform.position, worldSize);
            // Red 0 gives minEmission and red 1 gives maxEmission; with 0 and 1500, red 0.5 gives
            // 750.
            snowPS.emissionRate = Mathf.Lerp(minEmission, maxEmission, currentPixel.r);
        }
    }
}
