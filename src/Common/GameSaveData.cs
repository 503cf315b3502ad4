/*
 * Holds a player's best score, rank and games played for a game, and merges two saves by keeping
 * the higher value of each. Each setter can also ask for a local save, which does nothing in this
 * class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using H.Common.Analytics;

namespace H.Common
{
    [Serializable]
    public class GameSaveData : AbstractSaveData
    {
        [SerializeField] private long bestScore      = 0;
        [SerializeField] private int rank            = 0;
        [SerializeField] private long gamesPlayed    = 0;

        public void SetBestScore(long score, bool saveLocally= false)
        {
            // Runs before the overwrite so the progression events see both the old and the new
            // best score; the new score is stored even if it is lower.
            ProgressionEvents.TrySendEvents(bestScore, score);
            bestScore = score;
            if (saveLocally)
                SaveLocally();
        }
        public long GetBestScore()
        {
            return bestScore;
        }

        public void SetRank(int rank, bool saveLocally = false)
        {
            this.rank = rank;
            if (saveLocally)
                SaveLocally();
        }
        public int GetRank()
        {
            return rank;
        }

        public long GetGamesPlayed()
        {
            return gamesPlayed;
        }

        public void AddGamesPlayed(bool saveLocally = false)
        {
            gamesPlayed++;
            if (saveLocally)
                SaveLocally();
        }

        public void SetGamesPlayed(long gamesPlayed, bool saveLocally = false)
        {
            this.gamesPlayed = gamesPlayed;
            if (saveLocally)
                SaveLocally();
        }

        /// <summary>
        /// Subclasses supply this; the base version logs a warning and returns null.
        /// </summary>
        public virtual Dictionary<string, List<string>> GetSelectedVanityItems()
        {
            Debug.LogWarning("Something went wrong. This method should not be called from base class. FIX");
            return null;
        }

        public override void MergeSave(AbstractSaveData mergeWith)
        {
            GameSaveData otherSave = mergeWith as GameSaveData;
            if (otherSave != null)
            {
                // For example, best scores 120 and 300 merge to 300, and games played 5 and 3
                // merge to 5; a save of another type changes nothing.
                bestScore = Math.Max(bestScore, otherSave.GetBestScore());
                rank = Math.Max(rank, otherSave.rank);
                gamesPlayed = Math.Max(gamesPlayed, otherSave.gamesPlayed);
            }
        }

        public override void SaveLocally()
        {
        }

        public override bool IsLocal
        {
            get
            {
                return false;
            }
        }
        
    }
}
