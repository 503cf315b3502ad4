/*
 * Base UI view showing an avatar sprite in an Image; subclasses override SetSprite to add
 * animation or triggers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Avatars
{
    public class AvatarView : MonoBehaviour
    {
        [SerializeField]
        protected Image avatarImage = null;
        
        public Sprite GetSprite()
        {
            return avatarImage.sprite;
        }

        public virtual void SetSprite(Sprite sprite, bool isBuildIn)
        {
            // Build-in sprites use the Image's default material, while other sprites get the
            // controller's shared material.
            if (isBuildIn)
            {
                avatarImage.material = null;
            }
            else
            {
                var avatarsController = H.Framework.Utils.Singleton<AvatarsController>.GetInstance();
                avatarImage.material = avatarsController.SingleMaterial;
            }

            avatarImage.sprite = sprite;
        }
    }
}
