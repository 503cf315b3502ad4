/*
 * Destroys a chosen target object on request through Unity's Destroy.
 */
namespace H.Internal.Animations
{
    using UnityEngine;

    public class DestroyingObjectHelper : MonoBehaviour
    {
        [SerializeField] private GameObject targetObject;

        public void Destroy()
        {
            Destroy(this.targetObject);
        }
    }
}
