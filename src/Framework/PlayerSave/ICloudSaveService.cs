/*
 * Adds fetching, local saving, local reads and coroutine stopping to the basic save service.
 */
using H.Common;
using UnityEngine.Events;

namespace H.Framework.PlayerSave
{
    public interface ICloudSaveService : ISaveService
    {
        /// <summary>
        /// Load methods take a prototype of the generic type T, which must derive from
        /// AbstractSaveData.
        /// </summary>
        void FetchData<T>(string savePath, T prototype) where T : AbstractSaveData;
        UnityAction<AbstractSaveData> OnSaveFinished { get; set; }
        void StopCoroutines();
        /// <summary>
        /// Local saves report failures through the string error handler.
        /// </summary>
        void SaveDataLocally<T>(string savePath, T save, UnityAction<string> errorHandler) where T : AbstractSaveData;
        T GetDataLocally<T>(string savePath, T prototype) where T : AbstractSaveData;
    }
}
