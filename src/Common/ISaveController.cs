/*
 * Loads a player profile from a save path, sets up the game wallet, and clears cached saves.
 */
using H.Framework.PlayerSave;

namespace H.Common
{
    public interface ISaveController
    {
        PlayerProfileSave GetPlayerProfile(string savePath);

        void SetupGameWallet(string walletPath);

        void ClearCachedSaves();
    }
}
