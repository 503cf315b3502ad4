// Stand-in for UnityEngine.EventSystems (Unity can't be had here): the pointer handler interfaces
// that the stand-in engine raises on the object that a tap names.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Raised by Engine.Type on the component that takes typed text (an InputField).</summary>
    internal interface ITextInputHandler
    {
        void OnTextInput(string text);
    }

    public class PointerEventData
    {
    }
}
