using System.Collections.Generic;
using System.Linq;
using H.Common;
using H.Framework.Config;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.PlayerSave
{
    /// <summary>
    /// Every save goes through the cloud service, which keeps the local copies too; a save that is
    /// local only (IsLocal) never reaches the cloud.
    /// </summary>
    public class SaveModule : MonoBehaviour
    {
        private ICloudSaveService cloudSaveService;

        /// <summary>
        /// The error handler of each path's fetch under way.
        /// </summary>
        private readonly Dictionary<string, UnityAction<string>> fetchErrors = new Dictionary<string, UnityAction<string>>();

        public UnityAction<AbstractSaveData> OnSaveFinished
        {
            get { return cloudSaveService.OnSaveFinished; }
            set { cloudSaveService.OnSaveFinished = value; }
        }

        private void Awake()
        {
            cloudSaveService = new CloudSaveService(this, new LocalSaveService(), OnCloudError);
        }

        public T GetSave<T>(string savePath, T prototype) where T : AbstractSaveData
        {
            return prototype.IsLocal ? GetSaveLocal(savePath, prototype) : cloudSaveService.GetData(savePath, prototype);
        }

        public T GetSaveLocal<T>(string savePath, T prototype) where T : AbstractSaveData
        {
            return cloudSaveService.GetDataLocally(savePath, prototype);
        }

        public void SetSave<T>(string savePath, T save) where T : AbstractSaveData
        {
            if (save.IsLocal)
            {
                SetSaveLocal(savePath, save);
            }
            else
            {
                cloudSaveService.SaveData(savePath, save, OnSaveError);
            }
        }

        public void SetSaveLocal<T>(string savePath, T save) where T : AbstractSaveData
        {
            cloudSaveService.SaveDataLocally(savePath, save, OnSaveError);
        }

        /// <summary>
        /// A fetch ends when its merged save has gone up and OnSaveFinished reports it, so
        /// onFetched waits there for this path's save.
        /// </summary>
        public void FetchSave<T>(string savePath, T prototype, UnityAction<T> onFetched, UnityAction<string> onError) where T : AbstractSaveData
        {
            T save = GetSaveLocal(savePath, prototype);
            UnityAction<AbstractSaveData> onFinished = null;
            onFinished = finished =>
            {
                if (finished == save)
                {
                    OnSaveFinished -= onFinished;
                    fetchErrors.Remove(savePath);
                    if (onFetched != null)
                    {
                        onFetched(save);
                    }
                }
            };
            OnSaveFinished += onFinished;
            fetchErrors[savePath] = error =>
            {
                OnSaveFinished -= onFinished;
                if (onError != null)
                {
                    onError(error);
                }
            };
            cloudSaveService.FetchData(savePath, prototype);
        }

        /// <summary>
        /// Merges the saves that this device kept for the old account into the new one's, since
        /// every save is written locally before it goes up: the profile, and the save and wallet
        /// of each game.
        /// </summary>
        public void MergeOldAccountWithNew(string oldUid)
        {
            string uid = HFramework.Auth.CurrentUser.UId;
            MergeOldSave(SavePathBuilder.BuildPath(oldUid, null), SavePathBuilder.BuildPath(uid, null), ScriptableObject.CreateInstance<PlayerProfileSave>());
            foreach (GameConfig config in HFramework.Config.Configs.OfType<GameConfig>())
            {
                GameSaveData gameSave = config.CloudSave == null ? config.LocalSave : config.CloudSave;
                if (gameSave != null)
                {
                    MergeOldSave(SavePathBuilder.BuildPath(oldUid, config.GameName), SavePathBuilder.BuildPath(uid, config.GameName), gameSave);
                }

                if (config.EconomyConfig != null && config.EconomyConfig.GameWalletSave != null)
                {
                    MergeOldSave(SavePathBuilder.BuildWalletSavePath(oldUid, config.GameName), SavePathBuilder.BuildWalletSavePath(uid, config.GameName), config.EconomyConfig.GameWalletSave);
                }
            }
        }

        public void StopCloudCoroutines(string gameName)
        {
            cloudSaveService.StopCoroutines();
        }

        public void Reset()
        {
            cloudSaveService.ClearStoredData();
        }

        private void MergeOldSave<T>(string oldPath, string newPath, T prototype) where T : AbstractSaveData
        {
            T save = GetSave(newPath, prototype);
            save.MergeSave(GetSaveLocal(oldPath, prototype));
            SetSave(newPath, save);
        }

        private void OnSaveError(string error)
        {
            Debug.LogWarning("Save failed: " + error);
        }

        private void OnCloudError(string savePath, string error)
        {
            OnSaveError(error);
            UnityAction<string> onError;
            if (fetchErrors.TryGetValue(savePath, out onError))
            {
                fetchErrors.Remove(savePath);
                onError(error);
            }
        }
    }
}
