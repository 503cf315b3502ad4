/*
 * Activates or deactivates a chosen GameObject on request, for example from an animation event or
 * a UI callback.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    public class SettingObjectStateHelper : MonoBehaviour
    {
        [SerializeField] private GameObject targetObject;

        public void SetObjectActive()
        {
            this.targetObject.SetActive(true);
        }

        public void SetObjectInactive()
        {
            this.targetObject.SetActive(false);
        }
    }
}
