/*
 * Lets a Toggle be switched by dragging. While a press that began on the object is held and the
 * pointer has left its area, each frame turns the toggle on if the pointer is at or right of the
 * object's x position, and off if it is left of it.
 */
using H.Common;
using H.Internal.Save;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Animator), typeof(Toggle))]
    public class SwipedToggle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler,
        IPointerExitHandler
    {
        private bool isHoldDown;
        private bool hasInputInside;
        
        public void OnPointerDown(PointerEventData eventData)
        {
            isHoldDown = true;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            isHoldDown = false;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            hasInputInside = true;
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            hasInputInside = false;
        }

        private void Update()
        {
            // Nothing happens while the pointer is up or still inside, so ordinary clicks are left
            // to the Toggle itself.
            if(!isHoldDown || hasInputInside)
            {
                return;
            }

            var toggle = GetComponent<Toggle>();
            // E.g. pointer x 300 and object x 200 make the comparison true, so a toggle that is
            // off flips on; a toggle already matching its side is left alone.
            if (Input.mousePosition.x >= transform.position.x != toggle.isOn)
            {
                toggle.isOn = !toggle.isOn;
            }
        }
    }
}
