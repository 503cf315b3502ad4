/*
 * Connects the game to the shared save, shop, leaderboard and config services. It writes selected
 * vanity items and new best scores into BasketSaveData and saves right away, and it passes
 * currency changes to the shop. Best-score changes are reported through OnBestScoreChanged: true
 * when a score was beaten during play, false when the save service reports a finished
 * BasketSaveData save. The save listener is added in Awake and removed in OnDestroy, while the
 * other subscriptions follow the enabled state.
 */
using H.Common;
using H.Framework.PlayerSave;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class PlayerSaveController : MonoBehaviour
    {
        public static PlayerSaveController Instance;

        /// <summary>
        /// Looked up through the save service on every access; this class keeps no reference to the
        /// save.
        /// </summary>
        private BasketSaveData BasketSaveData => HCommon.Save.GetGameSave<BasketSaveData>();
        private PlayerGameWalletSave gameWalletSave => HCommon.Save.GetGameWallet();

        public UnityAction PlayerSaveInitialized;
        public UnityAction<long, bool> OnBestScoreChanged;

        private void OnEnable()
        {
            HCommon.Windows.OnVanityItemButtonClick += SaveSelectedItem;
            EventManager.StartListening("ShowBestScore", TrySendBestScore);
        }

        private void OnDisable()
        {
            HCommon.Windows.OnVanityItemButtonClick -= SaveSelectedItem;
            EventManager.StopListening("ShowBestScore", TrySendBestScore);
        }

        private void OnDestroy()
        {
            HCommon.Save.OnSaveFinished -= OnSaveUpdateEvent;
        }

        private void Awake()
        {
            Instance = this;
            // Raised from Awake, so only handlers already attached at this point receive
            // PlayerSaveInitialized.
            RetreivePlayerSaveData();
            HCommon.Save.OnSaveFinished += OnSaveUpdateEvent;
        }

        private void RetreivePlayerSaveData()
        {
            PlayerSaveInitialized?.Invoke();
        }

        private void SaveSelectedItem(string category, string id)
        {
            BasketSaveData.SaveSelectedItem(category, id);
            SavePlayerSaveData();
        }

        public int GetBestScore()
        {
            return (int)BasketSaveData.GetBestScore();
        }

        public void TrySetBestScore(int score)
        {
            // Only a strictly higher score is saved and announced. A score of 40 against a best of
            // 40 changes nothing.
            if (score > BasketSaveData.GetBestScore())
            {
                BasketSaveData.SetBestScore(score, true);
                SavePlayerSaveData();
                OnBestScoreChanged?.Invoke(score, true);
            }
        }

        void TrySendBestScore()
        {
            HCommon.Leaderboards.SetScoreDefault(BasketSaveData.GetBestScore());
        }

        public bool AddCurrency(int count)
        {
            return HCommon.Shop.TryAddSoftCurrency(count);
        }

        public bool RemoveCurrency(int count)
        {
            return HCommon.Shop.TryRemoveSoftCurrency(count);
        }

        /// <summary>
        /// Update save on this file
        /// </summary>
        private void SavePlayerSaveData()
        {
            HCommon.Save.SaveGame<BasketSaveData>(BasketSaveData, false);
        }

        private void OnSaveUpdateEvent(AbstractSaveData saveData)
        {
            // Requires an exact type match, so saves of other types, including subclasses of
            // BasketSaveData, are ignored.
            if (saveData.GetType() != typeof(BasketSaveData)) return;
            var save = saveData as BasketSaveData;
            if (save) OnBestScoreChanged?.Invoke(save.GetBestScore(), false);
        }

        /// <summary>
        /// The cast throws InvalidCastException if the game's custom config is a different type.
        /// </summary>
        public DifficultyConfig GetDifficulty =>
            (DifficultyConfig)HCommon.Config.GetGameConfig().CustomConfig;
    }
}
