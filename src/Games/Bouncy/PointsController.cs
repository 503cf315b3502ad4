using H.Common;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Class responsible for storing current player's score
    /// and triggering events when user beat his high score or changes score
    /// </summary>
    public class PointsController : MonoBehaviour
    {
        public static PointsController Instance;

        private bool IsHighscoreBeaten;

        public int PointsBeforeContinue { get; private set; }
        public int CurrentPoints { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private void Start()
        {
            // Subscribed in Start so PlayerSaveController.Instance is already set by its Awake.
            PlayerSaveController.Instance.OnBestScoreChanged += OnBestScoreChanged;
        }

        private void OnDestroy()
        {
            PlayerSaveController.Instance.OnBestScoreChanged -= OnBestScoreChanged;
        }

        /// <summary>
        /// The record is checked on every addition. Once the run passes the saved best, each
        /// further point writes the save again.
        /// </summary>
        public void AddPoint(int _amount)
        {
            CurrentPoints += _amount;

            CheckBestScore();

            HCommon.GameplayInterface.UpdateScore(CurrentPoints);
        }

        /// <summary>
        /// Reset score and highscore status
        /// </summary>
        public void ResetCounter()
        {
            CurrentPoints = 0;
            IsHighscoreBeaten = false;
        }

        /// <summary>
        /// When new score is greater than saved one, then set new high score
        /// </summary>
        private void CheckBestScore()
        {
            PlayerSaveController.Instance.TrySetBestScore(CurrentPoints);
        }

        public void SetPointsBeforeContinue()
        {
            // Stores a snapshot of the score. CurrentPoints keeps counting.
            PointsBeforeContinue = CurrentPoints;
        }
        
        private void OnBestScoreChanged(long newScore, bool changedDuringGameplay)
        {
            if (changedDuringGameplay)
            {
                TriggerFireworks();
            }
        }

        private void TriggerFireworks()
        {
            // Celebrates at most once per run, until ResetCounter clears the flag, and never below
            // 10 points. For example, a new best of 7 raises no fireworks.
            if (IsHighscoreBeaten || CurrentPoints < 10)
            {
                return;
            }

            IsHighscoreBeaten = true;
            EventManager.TriggerEvent("Fireworks");
            EventManager.TriggerEvent("HighscoreText");
            SoundsController.Instance.Highscore();
        }
    }
}
