// Stand-in for UnityEngine.UI.Selectable and SpriteState (Unity can't be had here): the base of
// the controls, with whether it can be interacted with (itself and every parent CanvasGroup), its
// target image and the sprites of its states. It takes pointer down and up, so they stop at it
// as in Unity's event system. Nothing is drawn.
namespace UnityEngine.UI
{
    using System;
    using UnityEngine.EventSystems;

    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        private bool interactableValue = true;
        private Graphic targetGraphic;
        private SpriteState spriteStateValue;

        /// <summary>The control's own setting; parent CanvasGroups can still block it.</summary>
        public bool interactable
        {
            get { return this.interactableValue; }
            set { this.interactableValue = value; }
        }

        /// <summary>The target graphic as an Image; by default the Graphic on the same object.</summary>
        public Image image
        {
            get
            {
                if (this.targetGraphic == null)
                {
                    this.targetGraphic = this.GetComponent<Graphic>();
                }

                return this.targetGraphic as Image;
            }
        }

        public SpriteState spriteState
        {
            get { return this.spriteStateValue; }
            set { this.spriteStateValue = value; }
        }

        /// <summary>Interactable itself and not blocked by an enabled CanvasGroup above it.</summary>
        internal bool IsInteractable()
        {
            return this.interactableValue && CanvasGroup.AllowsInteraction(this.gameObject);
        }

        /// <summary>Takes the pointer down, so that it goes no further up the parents.</summary>
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
        }

        /// <summary>Takes the pointer up, so that it goes no further up the parents.</summary>
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
        }
    }

    /// <summary>The sprites a Selectable shows in its highlighted, pressed and disabled states.</summary>
    [Serializable]
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }

        public Sprite pressedSprite { get; set; }

        public Sprite disabledSprite { get; set; }
    }
}
