using UnityEngine;

namespace H.Common
{
    /// <summary>
    /// Placed in a scene in place of the real controller; GameObjectHelper finds it there.
    /// </summary>
    public class MockSocialController : MonoBehaviour
    {
    }
}
