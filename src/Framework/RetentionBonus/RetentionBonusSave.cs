using H.Common;
using H.Framework.PlayerSave;
using UnityEngine;

namespace H.Framework.RetentionBonus
{
    /// <summary>
    /// How far the player has come through the gifts, kept with the player's other saves so that
    /// the countdown goes on across launches and devices.
    /// </summary>
    [System.Serializable]
    public class RetentionBonusSave : AbstractSaveData
    {
        /// <summary>
        /// Unix seconds; 0 until the first countdown starts.
        /// </summary>
        public long countdownStart;
        public int giftsClaimed;

        internal static string Path
        {
            get { return string.Format(PlayerSaveConsts.PLAYER_SAVE_PATH, HFramework.Auth.CurrentUser.UId) + "retentionBonus"; }
        }

        public override bool IsLocal
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The copy further on wins; at the same gift the earlier countdown wins, since the player
        /// has waited since then.
        /// </summary>
        public override void MergeSave(AbstractSaveData mergeWith)
        {
            RetentionBonusSave other = (RetentionBonusSave)mergeWith;
            if (other.giftsClaimed > giftsClaimed || other.giftsClaimed == giftsClaimed && other.countdownStart != 0 && (countdownStart == 0 || other.countdownStart < countdownStart))
            {
                giftsClaimed = other.giftsClaimed;
                countdownStart = other.countdownStart;
            }
        }

        public override void SaveLocally()
        {
            HFramework.PlayerSave.SetSaveLocal(Path, this);
        }
    }
}
