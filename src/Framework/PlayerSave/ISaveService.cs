/*
 * Basic save contract that stores and reads typed save data by path and clears stored data.
 */
using H.Common;
using UnityEngine.Events;

namespace H.Framework.PlayerSave
{
    public interface ISaveService
    {
        /// <summary>
        /// Saves use coroutines unless useSaveCoroutines is false; errors are passed as strings to
        /// the handler.
        /// </summary>
        void SaveData<T>(string savePath, T saveData, UnityAction<string> onSaveErrorHandler, bool useSaveCoroutines = true) where T : AbstractSaveData;
        T GetData<T>(string savePath, T prototype) where T : AbstractSaveData;

        void ClearStoredData();
    }
}
