/*
 * Copies the pointer press state into the animator's buttonPressed bool. The two public methods
 * are wired up outside code, which UsedImplicitly marks.
 */
using DG.Tweening;
using H.Framework.Utils;
using JetBrains.Annotations;
using UnityEngine;

namespace H.Internal.Windows.RetentionBonus
{
    public class UseItemButton : MonoBehaviour
    {
        [SerializeField] private Animator buttonAnimator;

        [UsedImplicitly]
        public void OnPointerDown()
        {
            buttonAnimator.SetBool("buttonPressed", true);
        }

        [UsedImplicitly]
        public void OnPointerUp()
        {
            buttonAnimator.SetBool("buttonPressed", false);
        }
    }
}
