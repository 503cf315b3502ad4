/*
 * Turns a container object on while this element is visible in its scroll rect, and off otherwise.
 */
namespace H.Internal.Animations
{
    using UnityEngine;

    public class FadeAnimationOnVisibleInScrollRect : VisibleInScrollRect
    {
        [SerializeField] private GameObject container;

        public override void SetVisibleState(bool isVisible)
        {
            base.SetVisibleState(isVisible);
            container.SetActive(isVisible);            
        }
    }
}
