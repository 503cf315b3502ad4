using System.Collections.Generic;
using H.Common;
using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// Bouncy's save: the common best score and games played, plus the chosen ball and
    /// background, which the customization window reads back as its selected items.
    /// </summary>
    public class BasketSaveData : GameSaveData
    {
        private const string BALL_CATEGORY = "Ball";
        private const string BACKGROUND_CATEGORY = "Background";

        /// <summary>
        /// One-based, as the ball ids of the shop are.
        /// </summary>
        [SerializeField] private int selectedBallId = 1;
        [SerializeField] private string selectedBgId = "stadium";

        public int GetSelectedBallId
        {
            get { return selectedBallId; }
        }

        public string GetSelectedBgId
        {
            get { return selectedBgId; }
        }

        /// <summary>
        /// Other categories are not Bouncy's and leave the save as it is.
        /// </summary>
        public void SaveSelectedItem(string category, string id)
        {
            if (category == BALL_CATEGORY)
            {
                selectedBallId = int.Parse(id);
            }
            else if (category == BACKGROUND_CATEGORY)
            {
                selectedBgId = id;
            }
        }

        public override Dictionary<string, List<string>> GetSelectedVanityItems()
        {
            return new Dictionary<string, List<string>>
            {
                { BALL_CATEGORY, new List<string> { selectedBallId.ToString() } },
                { BACKGROUND_CATEGORY, new List<string> { selectedBgId } }
            };
        }

        public override void SaveLocally()
        {
            HCommon.Save.SaveGame(this, true);
        }
    }
}
