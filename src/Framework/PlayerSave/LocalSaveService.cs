using System.Collections.Generic;
using System.IO;
using H.Common;
using UnityEngine;
using UnityEngine.Events;

namespace H.Framework.PlayerSave
{
    /// <summary>
    /// Keeps each save as a JSON file under persistentDataPath, named by its save path, and hands
    /// out one object per path until the stored data is cleared, so every caller changes the same
    /// save.
    /// </summary>
    public class LocalSaveService : ISaveService
    {
        private readonly Dictionary<string, AbstractSaveData> saves = new Dictionary<string, AbstractSaveData>();

        /// <summary>
        /// Local writes are cheap, so they happen at once whatever useSaveCoroutines says.
        /// </summary>
        public void SaveData<T>(string savePath, T saveData, UnityAction<string> onSaveErrorHandler, bool useSaveCoroutines = true) where T : AbstractSaveData
        {
            this.saves[savePath] = saveData;
            try
            {
                string file = FilePath(savePath);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllText(file, JsonUtility.ToJson(saveData, false));
            }
            catch (IOException e)
            {
                if (onSaveErrorHandler != null)
                {
                    onSaveErrorHandler(e.Message);
                }
            }
        }

        /// <summary>
        /// A copy of the prototype, filled from the file when there is one, so config assets used
        /// as prototypes are never changed.
        /// </summary>
        public T GetData<T>(string savePath, T prototype) where T : AbstractSaveData
        {
            AbstractSaveData save;
            if (!this.saves.TryGetValue(savePath, out save))
            {
                string file = FilePath(savePath);
                save = Object.Instantiate(prototype);
                if (File.Exists(file))
                {
                    JsonUtility.FromJsonOverwrite(File.ReadAllText(file), save);
                }

                this.saves[savePath] = save;
            }

            return (T)save;
        }

        /// <summary>
        /// Forgets the objects handed out; the files stay, so the next read loads them again.
        /// </summary>
        public void ClearStoredData()
        {
            this.saves.Clear();
        }

        private static string FilePath(string savePath)
        {
            return Path.Combine(Application.persistentDataPath, "saves", savePath + ".json");
        }
    }
}
