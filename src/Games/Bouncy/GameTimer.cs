/*
 * Runs the per-shot countdown bar. LaunchTimer starts a countdown of TimeToScore seconds. Update
 * drains the bar, turns it yellow and then red, and when time runs out it plays a grace period in
 * slow motion before raising "GameOver". The time allowed shrinks as points are gained after the
 * last continue, down to a minimum that grows on wider screens. All difficulty values are read
 * live from PlayerSaveController. The timer is driven by the LaunchTimer, StopTimer, ResetTimer
 * and Score events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class GameTimer : MonoBehaviour
    {
        // Instances of other classes.
        public static GameTimer Instance;

        private UnityAction launchTimer;
        private UnityAction stopTimer;
        private UnityAction resetTimer;

        // Set input here.
        public GameObject input;

        // Reference to timebar component.
        public Image timeBar;

        public float minDelayToScore
        {
            get
            {
                return PlayerSaveController.Instance.GetDifficulty.MinDelayToScore;
            }
        }

        /// <summary>
        /// Set only in Start by CalculateTimerByRatio. It is the floor that CalculateTimeToScore
        /// clamps to.
        /// </summary>
        private float minDelayToScoreByRatio;

        private float extraMinDelayByRatio
        {
            get
            {
                return PlayerSaveController.Instance.GetDifficulty.ExtraMinDelayByRatio;
            }
        }

        private float maxDelayToScore
        {
            get
            {
                return PlayerSaveController.Instance.GetDifficulty.MaxDelayToScore;
            }
        }

        private float changeDelayFactor
        {
            get
            {
                return PlayerSaveController.Instance.GetDifficulty.ChangeDelayFactor;
            }
        }

        /// <summary>
        /// Length of the slow-motion grace period in game seconds. GameOverDelay compares against
        /// it exactly to detect the first overdue frame.
        /// </summary>
        public float startGameOverDealy;

        // Delay.
        private float delay;
        
        // Game Over Delay
        private float gameOverDelay;

        // Is time counting?
        private bool isCountingDown;

        /// <summary>
        /// A stored value of zero is treated as "not yet computed" and is filled in on first read.
        /// In cheat mode the value is float.MaxValue, so the bar barely moves and delay never runs
        /// out.
        /// </summary>
        public float TimeToScore
        {
            get
            {
                if (cheatTimeToScore)
                    return float.MaxValue;

                if (Mathf.Approximately(timeToScore, 0))
                {
                    CalculateTimeToScore();
                }

                return timeToScore;
            }
        }

        // Cheat mode.
        public bool cheatTimeToScore;

        // Fill 1 up to 0 during this time.
        private float timeToScore;

        // Colors.
        private Color green = Color.green;
        private Color yellow = Color.yellow;
        private Color red = Color.red;

        private void CalculateTimeToScore()
        {
            // Only points gained after the last continue count. SetPointsBeforeContinue moves this
            // baseline, so a continue restores the full time.
            int addedPoints = PointsController.Instance.CurrentPoints - PointsController.Instance.PointsBeforeContinue;

            // For example, with max 5, factor 0.1 and floor 2: 20 added points give 5 - 2 = 3
            // seconds, and 40 points would give 1, which is clamped to 2.
            timeToScore =
                Mathf.Max(maxDelayToScore - addedPoints * changeDelayFactor, minDelayToScoreByRatio);
        }

        private void Awake()
        {
            Instance = this;

            launchTimer = new UnityAction(LaunchTimer);
            stopTimer = new UnityAction(StopTimer);
            resetTimer = new UnityAction(ResetTimer);
        }

        private void CalculateTimerByRatio()
        {
            float maxRatio = 3/4f;
            float minRatio = 1/2f;

            float aspectRatio = (float) Screen.width / Screen.height;

            // Maps the aspect ratio from 1:2 up to 3:4 onto 0 to 1. For example, 1080x1920 gives
            // 0.5625, and (0.5625 - 0.5) / 0.25 = 0.25, so a quarter of the extra delay is added.
            // Screens narrower than 1:2 get none, and screens of 3:4 or wider get all of it.
            float clampedValue = (Mathf.Clamp(aspectRatio, minRatio, maxRatio) - minRatio) / (maxRatio - minRatio);

            minDelayToScoreByRatio = minDelayToScore + Mathf.Lerp(0, extraMinDelayByRatio, clampedValue);
        }

        private void OnEnable()
        {
            // Listening events.
            EventManager.StartListening("LaunchTimer", launchTimer);
            EventManager.StartListening("StopTimer", stopTimer);
            EventManager.StartListening("ResetTimer", resetTimer);
            // Recomputes after each score, so the next launch already uses the shorter time.
            EventManager.StartListening("Score", CalculateTimeToScore);
        }

        private void OnDisable()
        {
            // Stop listening events.
            EventManager.StopListening("LaunchTimer", launchTimer);
            EventManager.StopListening("StopTimer", stopTimer);
            EventManager.StopListening("ResetTimer", resetTimer);
            EventManager.StopListening("Score", CalculateTimeToScore);
        }

        // Use this for initialization
        void Start()
        {
            // The ratio-based floor must be ready before any later CalculateTimeToScore call uses
            // it.
            CalculateTimerByRatio();
            timeBar = timeBar.GetComponent<Image>();
            isCountingDown = false;
            timeBar.fillAmount = 1;
            timeBar.color = green;
        }

        // Update is called once per frame
        void Update()
        {
            if (isCountingDown)
            {
                // delay counts down the scoring time. Once it goes below zero, the separate
                // gameOverDelay grace counter takes over.
                if (delay < 0)
                {
                    if (gameOverDelay < 0)
                    {
                        // The GameOver handler in MenuEvents raises StopTimer, which clears
                        // isCountingDown and ends this branch.
                        EventManager.TriggerEvent("GameOver");
                    }
                    else
                    {
                        // GameOverDelay is called before the subtraction, so on the first overdue
                        // frame gameOverDelay still equals its start value and the one-time
                        // effects fire. Time.deltaTime is scaled by the 0.4 time scale there, so a
                        // 1-second grace lasts 2.5 real seconds.
                        GameOverDelay();
                        gameOverDelay -= Time.deltaTime;
                    }
                }
                else
                {
                    // delay falls from TimeToScore toward zero, so the red test comes first. Once
                    // red, the bar stays red until a launch or reset sets it back to green.
                    if (delay < TimeToScore * 0.4f)
                    {
                        timeBar.color = red; // Set red color if at 40% left.
                    }
                    else if (delay < TimeToScore * 0.7f)
                    {
                        timeBar.color = yellow; // Set yellow color if at 70% left.
                    }

                    // Draining 1/TimeToScore of the bar per game second empties it just as delay
                    // reaches zero.
                    timeBar.fillAmount -= 1 / TimeToScore * Time.deltaTime; // Incrementally decrease time.
                    delay -= Time.deltaTime;
                }
            }
        }

        void LaunchTimer()
        {
            // Launching resets the time scale in case the slow motion from a previous timeout is
            // still active.
            TimePulseAnimController.Instance.PulseTimeBar();
            ResetTimeScale();
            input.SetActive(true); // Enable input on timer launch.
            timeBar.fillAmount = 1; // Reset fill amount.
            isCountingDown = true; // Set counting flag.
            // TimeToScore is read once here, so a score during the countdown changes only the
            // drain rate and the colour thresholds, not this delay.
            delay = TimeToScore;
            gameOverDelay = startGameOverDealy;
            timeBar.color = green; // Reset color.
            EventManager.TriggerEvent ("ResetBuzzer");
        }
        
        /// <summary>
        /// The bar's fill and colour are left as they are; only counting stops.
        /// </summary>
        void StopTimer()
        {
            ResetTimeScale();
            isCountingDown = false; // Reset counting flag.
            input.SetActive(true); // Enable input.
        }

        void ResetTimer()
        {
            TimePulseAnimController.Instance.PulseTimeBar();
            // Recomputes so that a moved points baseline, such as after a continue, takes effect.
            CalculateTimeToScore();
            ResetTimeScale();
            timeBar.fillAmount = 1; // Reset fill amount.
            timeBar.color = green; // Reset color.
            isCountingDown = false; // Reset counting flag.
            input.SetActive(true); // Enable input.
            EventManager.TriggerEvent ("ResetBuzzer");
        }

        private void GameOverDelay()
        {
            // True only on the first overdue frame, before any subtraction. Input is disabled
            // there and re-enabled by StopTimer, ResetTimer or LaunchTimer.
            if (gameOverDelay == startGameOverDealy)
            {
                input.SetActive(false);
                SlowDownTimeScale();
                ClearShootAnimController.Instance.AnimationText("TIME IS UP!");
                SoundsController.Instance.TimeOut();
                SoundsController.Instance.StopCheer();
                EventManager.TriggerEvent("Buzzer");
            }
        }

        #region CustomMethods
        public bool IsCountingDown ()
        {
            return isCountingDown;
        }
        private void ResetTimeScale()
        {
            Time.fixedDeltaTime = 0.02f;
            Time.timeScale = 1f;
        }
        private void SlowDownTimeScale()
        {
            // fixedDeltaTime is measured in game time. At 0.4 speed, 0.01 gives 40 physics steps
            // per real second, where keeping 0.02 would give only 20. ResetTimeScale restores the
            // normal 0.02 at speed 1.
            Time.fixedDeltaTime = 0.01f;
            Time.timeScale = 0.4f;
        }

        #endregion
    }
}
