using UnityEngine;

namespace H.Framework.Utils
{
    /// <summary>
    /// Base of the framework's scene behaviours.
    /// </summary>
    public class CacheBehaviour : MonoBehaviour
    {
    }
}
