namespace H.Framework.Windows.UIHelpers
{
    using UnityEngine.UI;

    /// <summary>
    /// A scroll list that tells whether a finger is dragging it, so that a press on an item can
    /// wait to see whether it becomes a scroll.
    /// </summary>
    public class DraggableScrollRect : ScrollRect
    {
        public bool IsDragged { get; private set; }
    }
}
