using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using H.Common.Analytics;
using H.Framework;
using H.Framework.PlayerSave;
using H.Internal;
using H.Internal.Save;

namespace H.Common
{
    /// <summary>
    /// isFocusLost separates an app focus loss from a user pause; both false means resume.
    /// </summary>
    public struct PauseState
    {
        public bool isGamePaused;
        public bool isFocusLost;

        public PauseState(bool pauseState, bool focusState)
        {
            isGamePaused = pauseState;
            isFocusLost = focusState;
        }
    }

    public class GameController : MonoBehaviour, IGameController
    {
        /// <summary>
        /// Allows one continue per gameplay session; reset when gameplay starts and set after
        /// ContinueGame.
        /// </summary>
        private bool alreadyContinued = false;

        private UnityAction onInitComplete;
        private UnityAction onGameStarted;
        private UnityAction onGameEnded;
        private UnityAction<PauseState> onGamePaused;
        private UnityAction onGameRestart;
        private UnityAction onGameContinue;
        private UnityAction onGameplayStart;
        private UnityAction onGameplayEnd;
        private UnityAction onGameplayLost;
        private UnityAction onCustomizationBought;

        public UnityAction OnInitComplete
        {
            get { return onInitComplete; }
            set { onInitComplete = value;}
        }
        public UnityAction OnGameStarted
        {
            get { return onGameStarted; }
            set { onGameStarted = value; }
        }
        public UnityAction OnGameEnded
        {
            get { return onGameEnded; }
            set { onGameEnded = value; }
        }
        public UnityAction<PauseState> OnGamePaused
        {
            get { return onGamePaused; }
            set { onGamePaused = value; }
        }
        public UnityAction OnGameRestart
        {
            get { return onGameRestart; }
            set { onGameRestart = value; }
        }
        public UnityAction OnGameContinue
        {
            get { return onGameContinue; }
            set { onGameContinue = value; }
        }
        public UnityAction OnGameplayStart
        {
            get { return onGameplayStart; }
            set { onGameplayStart = value; }
        }
        public UnityAction OnGameplayEnd
        {
            get { return onGameplayEnd; }
            set { onGameplayEnd = value; }
        }
        public UnityAction OnGameplayLost
        {
            get { return onGameplayLost; }
            set { onGameplayLost = value; }
        }
        public UnityAction OnCustomizationBought
        {
            get { return onCustomizationBought; }
            set { onCustomizationBought = value; }
        }
        
        // called when the game scene has been setup and started
        public void GameStarted()
        {
            // Saves the current game wallet without the second flag before listeners hear the game
            // started.
            PlayerGameWalletSave wallet = HCommon.Save.GetGameWallet();
            HCommon.Save.SaveWallet<PlayerGameWalletSave>(wallet,false);
            
            HCommon.Leaderboards.FetchLeaderboards();

            if (onGameStarted != null)
                onGameStarted();

            // Analytics init happens after OnGameStarted listeners have run.
            HFramework.Analytics.Init();
        }

        // called when the game ended
        // (eg. gameover window has been displayed)
        public void GameEnded()
        {
            if (onGameEnded != null)
                onGameEnded();
        }

        // called when the actual gameplay has been setup and started
        public void GameplayStarted()
        {
            // The flag is reset after the listeners run, so they still see the previous session's
            // continue state.
            if (onGameplayStart != null)
                onGameplayStart();
            alreadyContinued = false;
        }

        // called when the game has been lost
        // (eg. pause window has been displayed)
        public void GameplayLost()
        {
            if (onGameplayLost != null)
                onGameplayLost();
        }

        // called when the game has ended
        public void GameplayEnded()
        {
            if (onGameplayEnd != null)
                onGameplayEnd();
        }

        // called when customization has been bought
        public void CustomizationBought()
        {
            if (onCustomizationBought != null)
                onCustomizationBought();
        }

        // called to resume the game
        // (eg. when close button button is pressed on Pause window)
        public void ResumeGame()
        {
            if (onGamePaused != null)
                onGamePaused(new PauseState(false, false));
        }

        private void Awake()
        {
            HFramework.Auth.SignInHandler += SignInComplete;
            HFramework.Scenes.OnSceneLoaded += OnSceneLoaded;
        }

        void OnSceneLoaded(string sceneName)
        {
            // Only the startup scene of the current game config opens the start window.
            if (sceneName == HCommon.Config.GetGameConfig().StartupSceneName)
            {
                HCommon.Windows.OpenStart();
            }
        }

        private void Start()
        {
            HFramework.Auth.SignIn();
        }

        /// <summary>
        /// Cached saves are cleared on each sign-in so data from a previous account is not reused.
        /// The signed-in player's wallet is set up at once, so the coin counters show its amount.
        /// </summary>
        private void SignInComplete()
        {
            HFramework.PlayerSave.ClearSaveModule();
            HCommon.Save.ClearCachedSaves();
            HCommon.Save.SetupGameWallet();
            HInternal.Save.GetProfileStatisticsSave().IDType = AnalyticsConst.VALUE_ONLINE_ID;

            if (onInitComplete != null)
            {
                onInitComplete();
            }
        }

        /// <summary>
        /// Losing focus pauses with focusLost true; regaining focus does not resume, ResumeGame
        /// must be called.
        /// </summary>
        private void OnApplicationFocus(bool hasFocus)
        {
            if (!hasFocus)
            {
                if (onGamePaused != null)
                {
                    PauseGame(true);
                }
            }
        }

        // called to pause the game
        // (eg. when the application is unfocused or a pause button is pressed)
        public void PauseGame(bool focusLost = false)
        {
            if (onGamePaused != null)
                onGamePaused(new PauseState(true, focusLost));
        }

        // called to restart the game
        // (eg. when restart button is pressed on Pause window)
        public void RestartGame()
        {
            if (onGameRestart != null)
                onGameRestart();
        }

        // performs a check if the game wasn't resumed yet
        public bool CanContinue()
        {
            return !alreadyContinued;
        }

        // called to continue the game should to an
        // ad having been shown and the game can be displayed further
        // (eg. when the ad has been shown after gameOver)
        public void ContinueGame()
        {
            // analytics event for tracking game continue
            string eventName = AnalyticsEventConst.GAME_CONTINUED;
            string category = Common.Analytics.AnalyticsConst.VALUE_GAMEPLAY;
            Dictionary<string, object> eventValues = new Dictionary<string, object>();
            // The continue event records the score shown on screen at the moment of continuing.
            eventValues.Add(AnalyticsConst.PARAM_VALUE, HCommon.GameplayInterface.GetScore());
            HCommon.Analytics.LogCustomEvent(new CustomEventData(eventName, category, eventValues, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));

            if (onGameContinue != null)
                onGameContinue();

            // Set after the listeners, so they run while CanContinue still returns true.
            alreadyContinued = true;
        }

        private static bool isQuitting = false;
        public static bool IsQuitting { get { return isQuitting; } }

        /// <summary>
        /// Static flag read by OnDestroy handlers to skip unsubscribing from singletons that may be
        /// torn down during quit.
        /// </summary>
        private void OnApplicationQuit()
        {
            isQuitting = true;
        }

        private void OnDestroy()
        {
            if (!IsQuitting)
            {
                HFramework.Auth.SignInHandler -= SignInComplete;
                HFramework.Scenes.OnSceneLoaded -= OnSceneLoaded;
            }
        }
    }	
}
