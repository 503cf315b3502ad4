/*
 * Calls app initialization in Start, on an object that requires a DontDestroyOnLoad component.
 */
using H.Framework.Utils;
using UnityEngine;

namespace H.Common
{
    [RequireComponent(typeof(DontDestroyOnLoad))]
    public class FrameworkInit : MonoBehaviour
    {
        void Start()
        {
            HCommon.App.InitializeApp();
        }
    }
}
