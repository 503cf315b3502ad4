using UnityEngine;

namespace H.Framework.Utils
{
    /// <summary>
    /// Keeps its GameObject across scene loads.
    /// </summary>
    public class DontDestroyOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
