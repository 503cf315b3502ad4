/*
 * Sets a target object's sibling index on request, for example from an animation event or a UI
 * callback.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    public class ChangingSiblingIndexHelper : MonoBehaviour
    {
        [SerializeField] private GameObject targetObject;

        public void ChangeIndex(int index)
        {
            this.targetObject.transform.SetSiblingIndex(index);
        }
    }
}
