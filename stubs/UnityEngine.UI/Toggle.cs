// Stand-in for UnityEngine.UI.Toggle (Unity can't be had here): a Selectable with an on/off state
// that a click flips while active and interactable; onValueChanged fires whenever the state
// changes.
namespace UnityEngine.UI
{
    using System;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;

    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool isOnValue;
        private ToggleEvent onValueChangedValue = new ToggleEvent();

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleEvent onValueChanged
        {
            get { return this.onValueChangedValue; }
            set { this.onValueChangedValue = value; }
        }

        /// <summary>Setting a different value fires onValueChanged with it; the same value does nothing.</summary>
        public bool isOn
        {
            get { return this.isOnValue; }
            set
            {
                if (this.isOnValue != value)
                {
                    this.isOnValue = value;
                    this.onValueChangedValue.Invoke(value);
                }
            }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (this.IsActive() && this.IsInteractable())
            {
                this.isOn = !this.isOn;
            }
        }
    }
}
