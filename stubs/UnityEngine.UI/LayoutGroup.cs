// Stand-in for UnityEngine.UI.LayoutGroup and GridLayoutGroup (Unity can't be had here): a grid
// keeps how many cells its constraint allows per row; children are not laid out.
namespace UnityEngine.UI
{
    using System;
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
    }

    public class GridLayoutGroup : LayoutGroup
    {
        private int constraintCountValue = 2;

        /// <summary>The number of cells of the constrained row or column, at least 1.</summary>
        public int constraintCount
        {
            get { return this.constraintCountValue; }
            set { this.constraintCountValue = Math.Max(1, value); }
        }
    }
}
