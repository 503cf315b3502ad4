using System.Collections.Generic;
using H.Common;
using H.Framework.Leaderboards;
using H.Framework.Windows;
using H.Internal.Animations;
using UnityEngine;

namespace H.Internal.Windows
{
    /// <summary>
    /// The current game's leaderboard, one row per score as the fetch that opening starts returns
    /// them, best first. Switching game swaps it for a new window; SetHideToLeft/Right choose the
    /// side this one slides out to, so the change reads as a turn to the neighbouring game.
    /// </summary>
    public class WindowLeaderboards : Window
    {
        [SerializeField] private ScoreNodeView scoreNodePrefab;
        [SerializeField] private Transform scoreNodesParent;
        [SerializeField] private float showDelay;
        [SerializeField] private float slideTime = 0.3f;

        private WindowToSideAnimation.Direction direction = WindowToSideAnimation.Direction.Normal;

        public void SetHideToLeft()
        {
            direction = WindowToSideAnimation.Direction.ToLeft;
        }

        public void SetHideToRight()
        {
            direction = WindowToSideAnimation.Direction.ToRight;
        }

        protected override void OnShow()
        {
            base.OnShow();
            HCommon.Leaderboards.OnLeaderboardFetched += OnLeaderboardFetched;
            HCommon.Leaderboards.FetchLeaderboards();
        }

        private void OnLeaderboardFetched(List<ScoreNode> scores, string leaderboard)
        {
            HCommon.Leaderboards.OnLeaderboardFetched -= OnLeaderboardFetched;
            // The rows go in while the list is off: a row loads its avatar when it is enabled
            // after Prepare.
            scoreNodesParent.gameObject.SetActive(false);
            for (int i = 0; i < scores.Count; i++)
            {
                ScoreNodeView row = Instantiate(scoreNodePrefab, scoreNodesParent, false);
                row.Prepare(i + 1, scores[i].avatarUrl, scores[i].displayName, scores[i].score);
            }

            scoreNodesParent.gameObject.SetActive(true);
        }

        protected override IWindowAnimation GetAnimation()
        {
            return new WindowToSideAnimation(direction, showDelay, slideTime, GetComponent<RectTransform>());
        }

        /// <summary>
        /// A window closed before the answer came must not be called with it.
        /// </summary>
        private void OnDestroy()
        {
            if (!GameController.IsQuitting)
            {
                HCommon.Leaderboards.OnLeaderboardFetched -= OnLeaderboardFetched;
            }
        }
    }
}
