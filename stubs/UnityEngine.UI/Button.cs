// Stand-in for UnityEngine.UI.Button (Unity can't be had here): a Selectable that invokes onClick
// when clicked while active and interactable.
namespace UnityEngine.UI
{
    using System;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;

    public class Button : Selectable, IPointerClickHandler
    {
        private ButtonClickedEvent onClickValue = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick
        {
            get { return this.onClickValue; }
            set { this.onClickValue = value; }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (this.IsActive() && this.IsInteractable())
            {
                this.onClickValue.Invoke();
            }
        }
    }
}
