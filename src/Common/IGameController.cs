/*
 * Defines the game flow contract: calls for start, gameplay, loss, end, restart, continue, pause,
 * resume and purchases, each with a settable callback.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    public interface IGameController
    {
        UnityAction OnInitComplete { get; set; }
        UnityAction OnGameStarted { get; set; }
        UnityAction OnGameEnded { get; set; }
        UnityAction OnGameplayLost { get; set; }
        UnityAction<PauseState> OnGamePaused { get; set; }
        UnityAction OnGameRestart { get; set; }
        UnityAction OnGameContinue { get; set; }
        UnityAction OnGameplayStart { get; set; }
        UnityAction OnGameplayEnd { get; set; }
        UnityAction OnCustomizationBought { get; set; }

        void GameStarted();
        void GameEnded();
        void GameplayStarted();
        void GameplayLost();
        void GameplayEnded();
        void RestartGame();
        /// <summary>
        /// Reports as a bool whether ContinueGame may be used.
        /// </summary>
        bool CanContinue();
        void ContinueGame();
        /// <summary>
        /// Pause defaults to focusLost = false, and the pause callback receives a PauseState value.
        /// </summary>
        void PauseGame(bool focusLost = false);
        void CustomizationBought();
        void ResumeGame();
    }
}
