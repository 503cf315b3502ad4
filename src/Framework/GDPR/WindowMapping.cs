/*
 * Serializable link from a window object to its url and link text.
 */
using System;
using UnityEngine;

namespace H.Framework.GDPR
{
    [Serializable]
    public struct WindowMapping
    {
        public GameObject window;
        public string url;
        public string windowLink;
    }
}
