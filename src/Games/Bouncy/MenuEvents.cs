/*
 * Connects the shared HCommon game lifecycle (start, end, restart, continue, pause) to this game's
 * EventManager events and singletons. Start places the ball and raises the setup events. Play
 * starts coin spawning and the first jump. GameOver tears down the round and reports the loss
 * through HCommon.Game.GameLost. Continue restores a round with a fresh points baseline. Pause
 * saves the current time scale and resume restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;
using H.Common;
using UnityEngine.UI;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class MenuEvents : MonoBehaviour
    {
        private UnityAction gameOverEvent;
        public GameObject ball;
        public GameObject timeBar;

        private bool isGameplayStarted;
        /// <summary>
        /// Starts at 1 so that a resume with no earlier pause restores normal speed.
        /// </summary>
        private float uiCachedTimeScale = 1;
        
        private void Awake()
        {
            // Time.timeScale carries across scene loads, and GameTimer can leave it at 0.4.
            Time.timeScale = 1;

            gameOverEvent = new UnityAction(OnGameOver);
        }

        private void OnEnable()
        {
            EventManager.StartListening("GameOver", gameOverEvent);

            HCommon.Game.OnGameplayStart += OnPlayPressed;
            HCommon.Game.OnGameplayEnd += OnGameplayEnded;
            HCommon.Game.OnGameRestart += OnRestartPressed;
            HCommon.Game.OnGameContinue += OnContinuePressed;

            HCommon.Game.OnGamePaused += OnGamePaused;

            // Called after every subscription is in place, so the handlers are ready for whatever
            // the start triggers.
            HCommon.Game.GameStart();

            HCommon.GameplayInterface.Create(null);
        }

        /// <summary>
        /// Only the GameOver listener is removed here. The HCommon handlers stay attached until
        /// OnDestroy, so they still run while this object is disabled.
        /// </summary>
        private void OnDisable()
        {
            EventManager.StopListening("GameOver", gameOverEvent);
        }

        private void Start()
        {
            ball.transform.position = new Vector2(2.23f, -4f);
            ball.SetActive(true);
            EventManager.TriggerEvent("BasketSpawn");
            EventManager.TriggerEvent("ScaleGameObjects");
            EventManager.TriggerEvent("ScaleBall");
            EventManager.TriggerEvent("GameStarted");
        }

        private void OnPausePressedUI()
        {
            // Without this guard, a second pause would save 0 and the resume would leave the game
            // frozen. Pausing during the timeout slow motion saves 0.4, and resume restores it.
            if (Mathf.Approximately(Time.timeScale, 0f))
            {
                return;
            }

            uiCachedTimeScale = Time.timeScale;

            Time.timeScale = 0;
        }

        private void OnResumePressedUI()
        {
            Time.timeScale = uiCachedTimeScale;
        }

        private void OnGamePaused(PauseState state)
        {
            if(state.isGamePaused)
            {
                // Pause requests are ignored before gameplay starts, but the resume branch below
                // always runs.
                if (!isGameplayStarted)
                {
                    return;
                }
                
                HCommon.Windows.OpenPause();
                OnPausePressedUI();
            } else
            {
                OnResumePressedUI();
            }
        }

        private void OnPlayPressed()
        {
            isGameplayStarted = true;

            CoinSpawner.Instance.StartSpawningCoins();

            InputController.Instance.SendJumpEvent();

            SoundsController.Instance.Whistle();
            EventManager.TriggerEvent("GameStarted");
        }

        private void OnGameplayEnded()
        {
            isGameplayStarted = false;
        }

        private void OnRestartPressed()
        {
            Time.timeScale = 1;
            HCommon.Scenes.LoadStartupScene();
        }

        private void OnContinuePressed()
        {
            isGameplayStarted = true;

            CoinSpawner.Instance.StartSpawningCoins();

            // Resetting the baseline makes GameTimer's added points zero again, so the ResetTimer
            // event raised below recomputes the full time.
            PointsController.Instance.SetPointsBeforeContinue();
            ball.transform.position = new Vector2(2f, 0f);
            ball.SetActive(true);
            timeBar.SetActive(true);
            EventManager.TriggerEvent("BasketMarkersRandom");
            EventManager.TriggerEvent("BasketResetParameters");
            EventManager.TriggerEvent("BasketSpawn");

            // Clears every combo and lighting effect that the previous round may have left on.
            EventManager.TriggerEvent("SuperComboStop");
            EventManager.TriggerEvent("ComboStop");
            EventManager.TriggerEvent("BeachComboStop");
            EventManager.TriggerEvent("BeachSuperComboStop");
            EventManager.TriggerEvent("StadiumLightsSupercomboOff");
            EventManager.TriggerEvent("StadiumLightsComboOff");
            EventManager.TriggerEvent("CityTurnOffLights");
            EventManager.TriggerEvent("ResetCombo");
            EventManager.TriggerEvent("ResetTimer");


        }

        private void OnGameOver()
        {
            EventManager.TriggerEvent("BasketDestroy");
            // StopTimer stops GameTimer from raising GameOver again on each frame.
            EventManager.TriggerEvent("StopTimer");
            EventManager.TriggerEvent("RestartBall");
            EventManager.TriggerEvent("ResetFire");
            EventManager.TriggerEvent("StopAura");
            EventManager.TriggerEvent("ResetCombo");
            CoinSpawner.Instance.StopSpawningCoins();
            ball.SetActive(false);
            EventManager.TriggerEvent("ShowBestScore");

            HCommon.Game.GameLost();

            timeBar.SetActive(false);
        }

        /// <summary>
        /// The HCommon handlers are removed here rather than in OnDisable, matching the
        /// subscriptions made in OnEnable.
        /// </summary>
        private void OnDestroy()
        {
            HCommon.Game.OnGameplayStart -= OnPlayPressed;
            HCommon.Game.OnGameplayEnd -= OnGameplayEnded;
            HCommon.Game.OnGameRestart -= OnRestartPressed;
            HCommon.Game.OnGameContinue -= OnContinuePressed;

            HCommon.Game.OnGamePaused -= OnGamePaused;
        }
    }
}
