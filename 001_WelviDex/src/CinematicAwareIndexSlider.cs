/*
 * Releases the player from an IndexSlider when a cinematic begins. Start subscribes to the
 * CinemaPlayer's start event. When that event fires while the slider is not idle, OnCinemaStarted
 * hides the interaction plate and directional assist, plays the lantern-stop pose back on the
 * interacting Player, and removes the interaction from that Player. It then forces the state
 * machine straight to Idle and puts the camera back in automatic mode. OnTriggerExit hides the
 * same prompts before passing on to the base exit handling.
 */
using UnityEngine;
using SmartLocalization;
using WelviDex.Extensions;

public class CinematicAwareIndexSlider : IndexSlider
{
    [SerializeField]
    private CinemaPlayer cinemaPlayer;

    protected override void Start()
    {
        base.Start();

        // The cinema player is optional; without one the slider behaves like a plain IndexSlider.
        if (cinemaPlayer != null)
        {
            cinemaPlayer.OnStartedPlaying += OnCinemaStarted;
        }
    }

    protected override void OnTriggerExit(Collider other)
    {
        if (IsAdded)
        {
            if (InteractionElement != null)
            {
                InteractionElement.HidePlate();
            }

            if (DirectionalAssist != null)
            {
                DirectionalAssist.Hide(0f);
            }
        }

        base.OnTriggerExit(other);
    }

    private void OnCinemaStarted()
    {
        // An idle slider has no player to release, so nothing is undone.
        if (visitor.IsInState(IDLE_STATE))
        {
            return;
        }

        // Prompts are hidden only while IsAdded is true, the same condition OnTriggerExit uses.
        if (IsAdded)
        {
            if (InteractionElement != null)
            {
                InteractionElement.HidePlate();
            }

            if (DirectionalAssist != null)
            {
                DirectionalAssist.Hide(0f);
            }
        }

        if (InteractingWithGameObject != null)
        {
            Player player = InteractingWithGameObject.GetComponent<Player>();

            if (player != null)
            {
                player.LanternAbility.Unlock();
                player.LanternWrapper.Lantern.AnimatorReference.SetTrigger("Unfreeze");
                player.HumanFormSet.AnimatorReference.Play("Lantern Activator Stop");
                MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_FULLBODY, 1.0f, 0.0f, 0.4f, 0.5f);
                MecanimUtility.BlendLayer(player.HumanFormSet.AnimatorReference, Player.ANIMLAYER_HUMAN_WIELDLANTERN, 0.0f, 1.0f, 0.4f, 0.5f);
                IKUtility.BlendEffectorWeightLocked(
                    gameObject, player.IkContainer.Ik.solver.rightHandEffector, 0f, 0.6f, 0.4f, 0.5f
                );
                IKUtility.BlendChainWeightLocked(
                    gameObject, player.IkContainer.Ik.solver.rightArmChain, 0f, 1f, 0.4f, 0.5f
                );
                RemoveInteract(player.Interacts);
            }
        }

        // Jumps directly to Idle rather than through Powerdown, so Powerdown's enter actions and
        // timed exit are bypassed; the camera mode is restored here instead.
        visitor.ChangeState(IDLE_STATE);
        Singleton<CameraController>.Instance.CurrentMode = CameraController.Mode.Automatic;
    }
}
