/*
 * Drives a siphon objective that opens, waits for the player to pass through it, then lights up
 * and completes. Open and Close swap which of the two colliders is enabled and fire the matching
 * animator triggers. While the siphon is open, a Player leaving the trigger volume runs the
 * private Activate. That method fades the glow emission, shows the optional effects, closes the
 * siphon and raises OnCompleted followed by OnActivated. Activation of a world piece only closes
 * the siphon.
 */
using DarkTonic.MasterAudio;
using UnityEngine;

namespace EastKey
{
    public class SiphonActivator : MonoBehaviour, IPuzzleObjective, IActivateWorldReceiver, IInactivateWorldReceiver
    {
        /// <summary>
        /// Raised after OnCompleted, and carries the concrete siphon rather than the objective
        /// interface.
        /// </summary>
        public event System.Action<SiphonActivator> OnActivated;

        [SerializeField] private AnimatorTrigger openTrigger;
        [SerializeField] private AnimatorTrigger closeTrigger;

        [SerializeField] private RendererMaterial glowMaterial;
        [SerializeField] [ColorUsage(false, true, 0, 8, 0.125f, 3)] private Color glowColor = Color.white;
        [SerializeField] private float glowFadeTime = 1f;

        [SerializeField] private Collider holeCollider;
        [SerializeField] private Collider shutterCollider;

        [SerializeField] private GameObject beam;
        
        [SerializeField] private GameObject sphereEffect;
        [SerializeField] private GameObject trianglesEffect;


        /// <summary>
        /// open gates the trigger handler. activated is only ever set to true, so completion is
        /// permanent.
        /// </summary>
        private bool open;
        private bool activated;

        private void Awake()
        {
            //Altough beam is turned off on start, something still must call awake
            beam.SetActive(false);
        }

        /// <summary>
        /// Activation of a world piece only closes the siphon. It does not complete the objective
        /// or touch the activated flag.
        /// </summary>
        public void Activate(WorldPiece piece)
        {
            Close();
        }

        public void Inactivate(WorldPiece piece)
        {
            
        }

        public void OnTriggerExit(Collider other)
        {
            // Exits are ignored while the siphon is closed or after completion, so a second pass
            // cannot replay the sound or the events.
            if (activated || !open) return;

            var player = other.GetComponent<Player>();
            if (player != null)
            {
                Activate();
                MasterAudio.PlaySound3DFollowTransformAndForget("sfx_WAV_flythroughHoops", transform);
            }
        }

        #region IPuzzleObjective implementation

        public bool IsCompleted()
        {
            return activated;
        }

        #endregion

        private void Activate()
        {
            activated = true;

            // The glow fades from the material's present emission colour to glowColor over
            // glowFadeTime seconds. With no material the fade is skipped, but activation still
            // completes.
            var material = glowMaterial.GetMaterial();
            if (material != null)
            {
                var currentColor = material.GetEmissionColor();
                StartCoroutine(material.FadeMaterialEmission(currentColor, glowColor, glowFadeTime));
            }

            if (sphereEffect != null)
            {
                sphereEffect.SetActive(true);
            }
            
            if (trianglesEffect != null)
            {
                trianglesEffect.SetActive(true);
            }

            Close();
            RaiseOnCompleted(this);
            RaiseOnActivated(this);
        }

        public void Open()
        {
            open = true;
            openTrigger.SetTrigger();
            if (holeCollider != null)
            {
                holeCollider.enabled = false;
            }

            if (shutterCollider != null)
            {
                shutterCollider.enabled = true;
            }
        }

        public void Close()
        {
            open = false;
            closeTrigger.SetTrigger();
            beam.SetActive(false);
            if (holeCollider != null)
            {
                holeCollider.enabled = true;
            }

            if (shutterCollider != null)
            {
                shutterCollider.enabled = false;
            }
        }

        public void SetBeamActive(bool active)
        {
            beam.SetActive(active);
        }

        protected virtual void RaiseOnActivated(SiphonActivator obj)
        {
            var handler = OnActivated;
            if (handler != null) handler(obj);
        }

        #region IPuzzleObjective implementation

        public event System.Action<IPuzzleObjective> OnCompleted;

        public event System.Action<IPuzzleObjective> OnUncompleted;

        protected virtual void RaiseOnUncompleted(IPuzzleObjective obj)
        {
            var handler = OnUncompleted;
            if (handler != null) handler(obj);
        }

        protected virtual void RaiseOnCompleted(IPuzzleObjective obj)
        {
            var handler = OnCompleted;
            if (handler != null) handler(obj);
        }

        #endregion
    }
}
