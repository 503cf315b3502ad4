// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity can't be had here): the base of every
// UI component, whose awake, enable and disable messages the UI classes override.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        /// <summary>Sent by the engine; UI classes override it and call base.</summary>
        protected virtual void Awake()
        {
        }

        /// <summary>Sent by the engine; UI classes override it and call base.</summary>
        protected virtual void OnEnable()
        {
        }

        /// <summary>Sent by the engine; UI classes override it and call base.</summary>
        protected virtual void OnDisable()
        {
        }

        /// <summary>Enabled on an object that is active in the scene (a prefab asset never is).</summary>
        internal bool IsActive()
        {
            return this.isActiveAndEnabled && !this.gameObject.isAsset;
        }
    }
}
