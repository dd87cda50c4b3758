/*
 * Reveals a bridge segment while a player with a showing lantern is in range, and hides it again
 * when the lantern goes off or the player leaves. Start sets up a sphere trigger of radius
 * maxDistance, which feeds OnTriggerEnter, OnTriggerStay and OnTriggerExit. These record the
 * player and the isInside flag, and Update polls them against the lantern state. Show and Hide
 * each slide the visual on a coroutine and fade the bridge and glow material colors, cancelling
 * the previous color fades they tracked. The box collider is enabled only while the bridge is
 * shown and the player stands above its top.
 */
namespace EastTemple
{
    using System.Collections;
    using WelviDex.Extensions;
    using JetBrains.Annotations;
    using UnityEngine;

    public class BridgePiece : MonoBehaviour
    {
        /// <summary>
        /// Wrapper whose material receives the color fade and is swapped for fullShowMaterial or
        /// fullHideMaterial once that fade ends.
        /// </summary>
        [SerializeField, UsedImplicitly]
        private RendererMaterial bridgeMaterial;

        [SerializeField, UsedImplicitly]
        private RendererMaterial bridgeGlowMaterial;

        /// <summary>
        /// Radius of the trigger sphere set in Start; SqrMaxDistance is its square, so 15 gives
        /// 225.
        /// </summary>
        [SerializeField]
        private float maxDistance = 15f;

        /// <summary>
        /// Shader color property faded on both materials; a material without it makes
        /// FadeMaterialColor end at once, without running its completion action or the material
        /// swap.
        /// </summary>
        [SerializeField]
        private string colorProperty = string.Empty;

        [SerializeField]
        private Material fullShowMaterial;

        [SerializeField]
        private Material fullHideMaterial;

        [SerializeField]
        private BoxCollider collider;

        [SerializeField]
        private AnimationCurve visualShowCurve = AnimationCurve.Linear(0, 0, 1, 1);

        [SerializeField]
        private AnimationCurve visualHideCurve = AnimationCurve.Linear(0, 0, 1, 1);

        [SerializeField]
        private GameObject visual;

        [UsedImplicitly]
        private Material material;

        /// <summary>
        /// Handles of the last color fades started by Show or Hide, kept so the next call can stop
        /// them before fading the other way.
        /// </summary>
        private Coroutine currentVisualGlowMovement;
        private Coroutine currentVisualMovement;
        /// <summary>
        /// Set as soon as Show runs and cleared as soon as Hide runs, before their animations
        /// finish.
        /// </summary>
        private bool isShowing;
        private bool isInside;
        /// <summary>
        /// Marks that the lantern caused the current showing, so Update only hides a bridge the
        /// lantern revealed.
        /// </summary>
        private bool shownByLantern;
        private Player player;

        public float MaxDistance
        {
            get
            {
                return this.maxDistance;
            }
        }

        public float SqrMaxDistance
        {
            get
            {
                return this.MaxDistance * this.MaxDistance;
            }
        }

        /// <summary>
        /// White with zero alpha, so fading between it and Color.white changes only transparency.
        /// </summary>
        private static Color clear = new Color(1f, 1f, 1f, 0f);

        /// <summary>
        /// The trigger radius follows maxDistance, and Hide runs once so each piece starts lowered
        /// and transparent.
        /// </summary>
        private void Start()
        {
            this.material = this.bridgeMaterial.GetMaterial();
            var triggerReceiver = this.GetOrAddComponent<SphereCollider>();
            triggerReceiver.isTrigger = true;
            triggerReceiver.radius = this.maxDistance;
            this.Hide();
        }

        public void Update()
        {
            // Polled every frame because the lantern can switch on or off while the player stays
            // inside, which raises no trigger event.
            if (this.isInside)
            {
                if (!this.isShowing && this.player.LanternWrapper.IsShowing)
                {
                    this.Show();
                    this.shownByLantern = true;
                }

                if (this.shownByLantern && this.isShowing && !this.player.LanternWrapper.IsShowing)
                {
                    this.Hide();
                }
            }
        }

        public void OnTriggerEnter(Collider other)
        {
            // Entering is ignored while the bridge is already shown, so the stored player and
            // isInside are left as they are then.
            if (this.isShowing)
            {
                return;
            }

            var entered = other.GetComponent<Player>();
            if (entered != null)
            {
                this.player = entered;
                this.isInside = true;
                if (this.player.LanternWrapper.IsShowing)
                {
                    this.shownByLantern = true;
                    this.Show();
                }
            }
        }

        public void OnTriggerStay(Collider other)
        {
            var p = other.GetComponent<Player>();
            if (p != null)
            {
                // Re-evaluated on every physics step the player spends inside, so the box turns on
                // once the player is above its top and off again when the bridge hides or the
                // player drops below.
                this.collider.enabled = this.isShowing && this.IsAboveCollider(p.transform.position);
            }
        }

        public void OnTriggerExit(Collider other)
        {
            // Exit only counts once OnTriggerEnter has recorded a player; leaving while shown
            // clears shownByLantern and hides the bridge.
            if (this.player != null)
            {
                var p = other.GetComponent<Player>();
                if (p != null)
                {
                    this.isInside = false;
                    if (this.isShowing)
                    {
                        this.shownByLantern = false;
                        this.Hide();
                    }
                }
            }
        }

        public void Show()
        {
            this.isShowing = true;

            // The slide from one unit below up to the rest position is not stored in a handle, so
            // a later Hide does not stop it.
            this.StartCoroutine(this.Move(this.visual.transform, Vector3.down, Vector3.zero, 0.25f, this.visualShowCurve));

            // Stopping the earlier fades keeps a pending Hide fade from overwriting the colors and
            // then swapping in fullHideMaterial after this Show.
            if (this.currentVisualMovement != null)
            {
                this.StopCoroutine(this.currentVisualMovement);
            }

            if (this.currentVisualGlowMovement != null)
            {
                this.StopCoroutine(this.currentVisualGlowMovement);
            }

            this.currentVisualMovement = this.StartCoroutine(FadeMaterialColor(this.bridgeMaterial.GetMaterial(), this.colorProperty, 0f, BridgePiece.clear, Color.white, 0.25f, () =>
            {
                this.bridgeMaterial.SetMaterial(this.fullShowMaterial);
            }));

            // Glow emission is ramped with arguments 0, 2.5 and 0.1; Hide passes 2.5, 0 and 0.1.
            this.StartCoroutine(Extensions.FadeMaterialEmission(this.bridgeGlowMaterial.GetMaterial(), 0f, 2.5f, 0.1f));
            this.currentVisualGlowMovement = this.StartCoroutine(FadeMaterialColor(this.bridgeGlowMaterial.GetMaterial(), this.colorProperty, 0f, BridgePiece.clear, Color.white, 0.25f, () =>
            {
            }));
        }

        public void Hide()
        {
            this.isShowing = false;

            this.StartCoroutine(this.Move(this.visual.transform, Vector3.zero, Vector3.down, 0.25f, this.visualHideCurve));

            if (this.currentVisualMovement != null)
            {
                this.StopCoroutine(this.currentVisualMovement);
            }

            if (this.currentVisualGlowMovement != null)
            {
                this.StopCoroutine(this.currentVisualGlowMovement);
            }

            this.currentVisualMovement = this.StartCoroutine(FadeMaterialColor(this.bridgeMaterial.GetMaterial(), this.colorProperty, 0f, Color.white, BridgePiece.clear, 0.25f, () =>
            {
                this.bridgeMaterial.SetMaterialAsShared(this.fullHideMaterial);
            }));

            this.StartCoroutine(Extensions.FadeMaterialEmission(this.bridgeGlowMaterial.GetMaterial(), 2.5f, 0f, 0.1f));
            this.currentVisualGlowMovement = this.StartCoroutine(FadeMaterialColor(this.bridgeGlowMaterial.GetMaterial(), this.colorProperty, 0f, Color.white, BridgePiece.clear, 0.25f, () =>
            {
            }));
        }

        /// <summary>
        /// Percentage is elapsed time over transitionTime, so 0.1 s into a 0.25 s move gives 0.4,
        /// which is then shaped by curve.Evaluate. The final assignment places the transform
        /// exactly at end, because the curve need not return 1 at the last sampled percentage.
        /// </summary>
        private IEnumerator Move(Transform t, Vector3 start, Vector3 end, float transitionTime, AnimationCurve curve)
        {
            var enterTime = Time.time;
            var timeSinceStart = Time.time - enterTime;
            var percentage = timeSinceStart / transitionTime;

            t.localPosition = start;

            while (percentage < 1f)
            {
                timeSinceStart = Time.time - enterTime;
                percentage = timeSinceStart / transitionTime;

                t.localPosition = Vector3.Lerp(start, end, curve.Evaluate(percentage));
                yield return new WaitForEndOfFrame();
            }

            t.localPosition = end;
        }

        /// <summary>
        /// Public coroutine that fades a color property from start to end over transitionTime,
        /// after an optional delay, then runs then. Color.Lerp clamps its factor, so a last
        /// percentage above 1 still gives end, which is set once more after the loop.
        /// </summary>
        public static IEnumerator FadeMaterialColor(Material m, string property, float delay, Color start, Color end, float transitionTime, System.Action then)
        {
            if (m == null || !m.HasProperty(property))
            {
                yield break;
            }

            // A zero delay skips waiting entirely instead of yielding a frame.
            if (!Mathf.Approximately(delay, 0))
            {
                yield return new WaitForSeconds(delay);
            }

            var enterTime = Time.time;
            var percentage = 0f;
            m.SetColor(property, start);

            while (percentage < 1f)
            {
                var timeSinceStart = Time.time - enterTime;
                percentage = timeSinceStart / transitionTime;
                m.SetColor(property, Color.Lerp(start, end, percentage));
                yield return new WaitForEndOfFrame();
            }

            m.SetColor(property, end);

            if (then != null)
            {
                then();
            }
        }

        /// <summary>
        /// The threshold is the collider transform's world y plus the box's local center y plus its
        /// full height, for example 2 + 0.5 + 1 = 3.5. Scale and rotation are not applied.
        /// </summary>
        private bool IsAboveCollider(Vector3 pos)
        {
            return pos.y > (this.collider.transform.position + this.collider.center + Vector3.up * this.collider.size.y).y;
        }
    }
}
