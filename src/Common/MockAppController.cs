using UnityEngine;

namespace H.Common
{
    /// <summary>
    /// The placeholder type that GameObjectHelper's calls name beside the real controller; it has
    /// no behaviour of its own.
    /// </summary>
    public class MockAppController : MonoBehaviour
    {
    }
}
