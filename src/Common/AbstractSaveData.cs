/*
 * Abstract save-data asset: each subclass decides how it merges another save into itself, reports
 * whether it is local, and saves itself locally.
 */
using UnityEngine;

namespace H.Common
{
    [System.Serializable]
    public abstract class AbstractSaveData : ScriptableObject {
        protected bool isLocal;

        public abstract void MergeSave (AbstractSaveData mergeWith);

        public abstract bool IsLocal {get;}

        public abstract void SaveLocally ();
    }
}
