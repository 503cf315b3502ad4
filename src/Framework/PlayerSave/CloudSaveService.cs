using System.Collections;
using System.Collections.Generic;
using H.Common;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.PlayerSave
{
    /// <summary>
    /// Keeps saves in the database at their save path, over local copies that are always written
    /// first, so play goes on offline. A path is sent up only after its cloud copy has been fetched
    /// and merged into the local one: sending first would overwrite what other devices saved.
    /// </summary>
    public class CloudSaveService : ICloudSaveService
    {
        private readonly MonoBehaviour host;
        private readonly ISaveService localSaveService;
        private readonly UnityAction<string, string> onCloudError;

        /// <summary>
        /// false while the path's fetch is under way, true once it was merged.
        /// </summary>
        private readonly Dictionary<string, bool> fetches = new Dictionary<string, bool>();

        /// <summary>
        /// The save each waiting upload sends; it is read when the upload runs, so all changes of
        /// a frame go up in one write.
        /// </summary>
        private readonly Dictionary<string, AbstractSaveData> uploads = new Dictionary<string, AbstractSaveData>();

        /// <summary>
        /// onCloudError gets the path and the error of each failed fetch, and of the upload that
        /// follows it.
        /// </summary>
        public CloudSaveService(MonoBehaviour host, ISaveService localSaveService, UnityAction<string, string> onCloudError)
        {
            this.host = host;
            this.localSaveService = localSaveService;
            this.onCloudError = onCloudError;
        }

        public UnityAction<AbstractSaveData> OnSaveFinished { get; set; }

        public void SaveData<T>(string savePath, T saveData, UnityAction<string> onSaveErrorHandler, bool useSaveCoroutines = true) where T : AbstractSaveData
        {
            SaveDataLocally(savePath, saveData, onSaveErrorHandler);
            bool fetched;
            if (!fetches.TryGetValue(savePath, out fetched))
            {
                // The fetch sends the merged save up when it is done.
                FetchData(savePath, saveData);
            }
            else if (fetched && !useSaveCoroutines)
            {
                Upload(savePath, saveData, onSaveErrorHandler);
            }
            else if (fetched)
            {
                if (!uploads.ContainsKey(savePath))
                {
                    host.StartCoroutine(UploadAtEndOfFrame(savePath, onSaveErrorHandler));
                }

                uploads[savePath] = saveData;
            }
        }

        /// <summary>
        /// The local copy at once; the first read of a path in a session also fetches the cloud
        /// copy, which is merged into this same object later.
        /// </summary>
        public T GetData<T>(string savePath, T prototype) where T : AbstractSaveData
        {
            T save = GetDataLocally(savePath, prototype);
            if (!fetches.ContainsKey(savePath))
            {
                FetchData(savePath, prototype);
            }

            return save;
        }

        /// <summary>
        /// The local copy merges the cloud copy with its own MergeSave, then the result is saved
        /// both ways and OnSaveFinished reports it.
        /// </summary>
        public void FetchData<T>(string savePath, T prototype) where T : AbstractSaveData
        {
            fetches[savePath] = false;
            HFramework.Database.Service.Get(savePath, json =>
            {
                T save = GetDataLocally(savePath, prototype);
                if (json != null)
                {
                    T cloudSave = Object.Instantiate(prototype);
                    JsonUtility.FromJsonOverwrite(json, cloudSave);
                    save.MergeSave(cloudSave);

                    // MergeSave rebuilds a wallet's balance without telling its listeners.
                    BaseWallet wallet = save as BaseWallet;
                    if (wallet != null)
                    {
                        wallet.RefreshWallet();
                    }
                }

                fetches[savePath] = true;
                SaveData(savePath, save, uploadError => onCloudError(savePath, uploadError));
            }, error =>
            {
                // Forgotten, so the next read or save of the path tries again.
                fetches.Remove(savePath);
                onCloudError(savePath, error);
            });
        }

        /// <summary>
        /// Waiting uploads are dropped; their saves are already in the local copies.
        /// </summary>
        public void StopCoroutines()
        {
            host.StopAllCoroutines();
            uploads.Clear();
        }

        public void SaveDataLocally<T>(string savePath, T save, UnityAction<string> errorHandler) where T : AbstractSaveData
        {
            localSaveService.SaveData(savePath, save, errorHandler);
        }

        public T GetDataLocally<T>(string savePath, T prototype) where T : AbstractSaveData
        {
            return localSaveService.GetData(savePath, prototype);
        }

        /// <summary>
        /// Forgets the local objects and which paths were fetched, so the next user's saves are
        /// read and fetched afresh.
        /// </summary>
        public void ClearStoredData()
        {
            localSaveService.ClearStoredData();
            fetches.Clear();
        }

        private IEnumerator UploadAtEndOfFrame(string savePath, UnityAction<string> onSaveErrorHandler)
        {
            yield return new WaitForEndOfFrame();
            AbstractSaveData save = uploads[savePath];
            uploads.Remove(savePath);
            Upload(savePath, save, onSaveErrorHandler);
        }

        private void Upload(string savePath, AbstractSaveData save, UnityAction<string> onSaveErrorHandler)
        {
            HFramework.Database.Service.Set(savePath, JsonUtility.ToJson(save, false), () =>
            {
                if (OnSaveFinished != null)
                {
                    OnSaveFinished(save);
                }
            }, onSaveErrorHandler);
        }
    }
}
