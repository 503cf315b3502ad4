/*
 * A ScriptableObject asset holding a serialized list of Window references. GetWindows returns that
 * list itself, or, when the list was never set, logs a warning and returns a new empty list.
 */
namespace H.Framework.Windows
{
    using System.Collections.Generic;
    using UnityEngine;

    [CreateAssetMenu(fileName = "WindowsListData", menuName = "Dorrania/Utils/WindowsListData")]
    public class WindowsListData : ScriptableObject
    {
        [SerializeField] private List<Window> entries;

        public List<Window> GetWindows()
        {
            if (this.entries == null)
            {
                Debug.LogWarning("empty windows list");

                return new List<Window>();
            }

            return this.entries;
        }
    }
}
