using UnityEngine;

namespace H.Framework.Utils
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Destroys every child of the transform at the end of the frame.
        /// </summary>
        public static void DestroyChildren(this Transform transform)
        {
            foreach (Transform child in transform)
            {
                Object.Destroy(child.gameObject);
            }
        }
    }
}
