/*
 * Shows the saved best score in a UI Text at Start and again whenever PlayerSaveController reports
 * a new best, unsubscribing when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class BestScoreTextController : MonoBehaviour
    {
        public Text bestScoreAmout;
        PlayerSaveController PlayerSaveController { get { return PlayerSaveController.Instance; } }
        void Start()
        {
            ShowBestScore(PlayerSaveController.GetBestScore(), false);
            PlayerSaveController.OnBestScoreChanged += ShowBestScore;
        }

        private void OnDestroy()
        {
            PlayerSaveController.OnBestScoreChanged -= ShowBestScore;
        }

        /// <summary>
        /// The flag telling whether the change happened during play is ignored; the text always
        /// shows the new value.
        /// </summary>
        void ShowBestScore(long newScore, bool changedDuringGameplay)
        {
            bestScoreAmout.text = newScore.ToString();
        }
    }
}
