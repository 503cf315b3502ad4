/*
 * Enables or disables a chosen Behaviour on request, for example from an animation event or a UI
 * callback.
 */
namespace H.Internal.Animations
{
    using UnityEngine;
    public class SettingBehaviourStateHelper : MonoBehaviour
    {
        [SerializeField] private Behaviour targetBehaviour;

        public void SetBehaviourActive()
        {
            this.targetBehaviour.enabled = true;
        }

        public void SetBehaviourInactive()
        {
            this.targetBehaviour.enabled = false;
        }
    }
}
