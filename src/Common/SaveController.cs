using H.Framework;
using H.Framework.PlayerSave;
using UnityEngine;

namespace H.Common
{
    /// <summary>
    /// Loads the profile and the game wallet through the save module, which keeps one object per
    /// path; the wallet that the economy holds is the one save kept outside it.
    /// </summary>
    public class SaveController : MonoBehaviour, ISaveController
    {
        private PlayerProfileSave profilePrototype;

        public PlayerProfileSave GetPlayerProfile(string savePath)
        {
            if (this.profilePrototype == null)
            {
                this.profilePrototype = ScriptableObject.CreateInstance<PlayerProfileSave>();
            }

            return HFramework.PlayerSave.GetSave(savePath, this.profilePrototype);
        }

        /// <summary>
        /// The economy config's wallet is the start of a wallet that was never saved.
        /// </summary>
        public void SetupGameWallet(string walletPath)
        {
            PlayerGameWalletSave prototype = HCommon.Config.GetGameConfig().EconomyConfig.GameWalletSave;
            HFramework.Economy.SetupCurrentGameWallet(HFramework.PlayerSave.GetSave(walletPath, prototype));
        }

        /// <summary>
        /// The economy lets go of its wallet, so the next read loads the signed-in user's.
        /// </summary>
        public void ClearCachedSaves()
        {
            HFramework.Economy.SetupCurrentGameWallet(null);
        }
    }
}
