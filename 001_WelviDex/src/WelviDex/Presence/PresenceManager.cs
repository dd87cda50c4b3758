/*
 * Resolves the presence service at Start and sets menu presence. It then polls Game.IsGameLevel
 * every frame and sends the game or menu string only when that result changes, with wasInGameLevel
 * holding the last sent state. When no service resolves, every update is skipped silently.
 */
using UnityEngine;

namespace WelviDex.Presence
{
    public class PresenceManager : MonoBehaviour
    {
        private bool wasInGameLevel;

        private IPresenceService presenceService;

        private const string GAME_PRESENCE = "GamePresence";
        private const string MENU_PRESENCE = "MenuPresence";

        private void Start()
        {
            // Starting at false matches the menu presence sent below, so being in a game level on
            // the first frame triggers a switch.
            wasInGameLevel = false;
            presenceService = ServiceLocator.Resolve<IPresenceService>();

            SetPresence(MENU_PRESENCE);
        }

        private void Update()
        {
            bool isInGameLevel = Game.IsGameLevel();
            if (isInGameLevel != wasInGameLevel)
            {
                UpdatePresence(isInGameLevel);
            }
        }

        /// <summary>
        /// Update's the presence for the game.
        /// </summary>
        /// <param name="isInGameLevel">If the player is in the game.</param>
        private void UpdatePresence(bool isInGameLevel)
        {
            wasInGameLevel = isInGameLevel;

            if (isInGameLevel)
            {
                SetPresence(GAME_PRESENCE);
            }
            else
            {
                SetPresence(MENU_PRESENCE);
            }
        }

        private void SetPresence(string presence)
        {
            if (presenceService != null)
            {
                presenceService.SetPresence(presence);
            }
        }
    }
}
