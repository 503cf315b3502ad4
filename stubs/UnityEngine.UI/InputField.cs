// Stand-in for UnityEngine.UI.InputField (Unity can't be had here): a Selectable that holds text.
// A press focuses it: Unity does so in the press's LateUpdate, frames before the finger lifts, and
// a stand-in tap is one frame, so here at once, and the click finds it focused as in Unity. Typed
// text (Engine.Type) goes in like a keyboard's, one character at a time through onValidateInput
// and the character limit, and ends the edit with onEndEdit. Nothing is drawn.
namespace UnityEngine.UI
{
    using System;
    using System.Text;
    using UnityEngine.EventSystems;
    using UnityEngine.Events;

    public class InputField : Selectable, IPointerDownHandler, IPointerClickHandler, ITextInputHandler
    {
        private string textValue = string.Empty;
        private int characterLimitValue;
        private bool focused;
        private bool focusRequested;
        private OnChangeEvent onValueChangedValue = new OnChangeEvent();
        private SubmitEvent onEndEditValue = new SubmitEvent();
        private OnValidateInput validateInput;

        /// <summary>Returns the character to add in place of <paramref name="addedChar"/>, or '\0' to refuse it.</summary>
        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        /// <summary>
        /// Never null. Setting it keeps, of the first characterLimit characters, those that
        /// onValidateInput accepts (all of them without a validator), and fires onValueChanged
        /// if that changes the text.
        /// </summary>
        public string text
        {
            get { return this.textValue; }
            set
            {
                string source = value ?? string.Empty;
                int count = this.characterLimitValue > 0 ? Math.Min(this.characterLimitValue, source.Length) : source.Length;
                string result = source.Substring(0, count);
                if (this.validateInput != null)
                {
                    StringBuilder kept = new StringBuilder();
                    for (int i = 0; i < count; i++)
                    {
                        char c = this.validateInput(kept.ToString(), kept.Length, source[i]);
                        if (c != '\0')
                        {
                            kept.Append(c);
                        }
                    }

                    result = kept.ToString();
                }

                this.Change(result);
            }
        }

        /// <summary>The most characters typing can give; 0 for no limit.</summary>
        public int characterLimit
        {
            get { return this.characterLimitValue; }
            set { this.characterLimitValue = Math.Max(0, value); }
        }

        /// <summary>Whether the field is being edited.</summary>
        public bool isFocused
        {
            get { return this.focused; }
        }

        public OnChangeEvent onValueChanged
        {
            get { return this.onValueChangedValue; }
            set { this.onValueChangedValue = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return this.onEndEditValue; }
            set { this.onEndEditValue = value; }
        }

        public OnValidateInput onValidateInput
        {
            get { return this.validateInput; }
            set { this.validateInput = value; }
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            this.focused |= this.IsActive() && this.IsInteractable();
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (this.IsActive() && this.IsInteractable())
            {
                this.focusRequested = true;
            }
        }

        /// <summary>
        /// Like a keyboard: focuses the field, clears it, adds the characters one by one and ends
        /// the edit. A field that can't be focused takes nothing.
        /// </summary>
        void ITextInputHandler.OnTextInput(string typed)
        {
            if (!this.IsActive() || !this.IsInteractable())
            {
                return;
            }

            this.focusRequested = false;
            this.focused = true;
            this.Change(string.Empty);
            foreach (char c in typed ?? string.Empty)
            {
                this.Append(c);
            }

            this.EndEdit();
        }

        /// <summary>A focus asked for by a click takes effect here, as in Unity.</summary>
        private void LateUpdate()
        {
            if (this.focusRequested)
            {
                this.focusRequested = false;
                this.focused = this.IsInteractable();
            }
        }

        protected override void OnDisable()
        {
            this.focusRequested = false;
            this.EndEdit();
            base.OnDisable();
        }

        /// <summary>A typed character, refused when onValidateInput gives '\0' or the limit is reached.</summary>
        private void Append(char typed)
        {
            char c = this.validateInput != null ? this.validateInput(this.textValue, this.textValue.Length, typed) : typed;
            if (c == '\0' || (this.characterLimitValue > 0 && this.textValue.Length >= this.characterLimitValue))
            {
                return;
            }

            this.Change(this.textValue + c);
        }

        private void Change(string newText)
        {
            if (this.textValue != newText)
            {
                this.textValue = newText;
                this.onValueChangedValue.Invoke(newText);
            }
        }

        /// <summary>Leaves the field; an interactable one fires onEndEdit with its text.</summary>
        private void EndEdit()
        {
            if (!this.focused)
            {
                return;
            }

            this.focused = false;
            if (this.IsInteractable())
            {
                this.onEndEditValue.Invoke(this.textValue);
            }
        }
    }
}
