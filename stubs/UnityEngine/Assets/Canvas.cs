// Stand-in for UnityEngine.Canvas and CanvasGroup (Unity can't be had here): a canvas marks the
// root of a UI tree; a canvas group keeps its alpha and whether its subtree takes input. Nothing is
// drawn.
namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        private float groupAlpha = 1f;

        /// <summary>Kept within 0..1, as in Unity.</summary>
        public float alpha
        {
            get { return this.groupAlpha; }
            set { this.groupAlpha = Mathf.Clamp01(value); }
        }

        public bool interactable { get; set; } = true;

        public bool blocksRaycasts { get; set; } = true;

        /// <summary>
        /// Whether the enabled groups on the object and its parents let it be interacted with.
        /// </summary>
        internal static bool AllowsInteraction(GameObject target)
        {
            return AllGroups(target, group => group.interactable);
        }

        private static bool AllGroups(GameObject target, System.Func<CanvasGroup, bool> test)
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                foreach (CanvasGroup group in t.GetComponents<CanvasGroup>())
                {
                    if (group.enabled && !test(group))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
