/*
 * Reports whether the window can close: true when it has no CanvasGroup or its CanvasGroup is
 * interactable.
 */
using UnityEngine;

namespace H.Internal.Windows
{
    public class CloseableWindow : MonoBehaviour
    {
        public bool CanCloseWindow()
        {
            var canvasGroup = GetComponent<CanvasGroup>();
            return canvasGroup == null || canvasGroup.interactable;
        }
    }
}
