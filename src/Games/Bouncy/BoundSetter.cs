/*
 * Sizes and places two BoxCollider2D walls on this object just beyond the left and right screen
 * edges once, at Start. It measures the visible width in world units through the assigned camera
 * and adds the width of the reference sprite, so the walls sit outside the screen whatever its
 * width.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class BoundSetter : MonoBehaviour
    {
        #region PublicVariables

        public Sprite refImage;
        public Camera mainCamera;

        #endregion

        #region PrivateVariables

        private BoxCollider2D[] colliders;

        #endregion

        #region UnityMethods

        // Start is called before the first frame update

        void Start()
        {
            // At least two BoxCollider2D components are needed on this object. Index 0 becomes the
            // right wall and index 1 the left wall.
            colliders = GetComponents<BoxCollider2D>();
            ColliderSettings();
        }

        #endregion

        #region CustomMethods

        void ColliderSettings() // устанавливает значения коллайдера стен в зависимости от ширины экрана
        {

            float objectWidth = refImage.bounds.size.x;
            float wallWidth = 50f;
            float wallHeight = 1000f;

            Vector3 leftEdgePosition = mainCamera.ScreenToWorldPoint(new Vector2(0, 0));
            Vector3 rightEdgePosition = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0));

            Vector3 worldScreenVector = rightEdgePosition - leftEdgePosition;
            // For example, a visible width of 10 units, wallWidth 50 and a sprite width of 1 give
            // 5 + 25 + 1 = 31. The wall centre is at ±31, so its inner face is at ±6, one sprite
            // width past each screen edge in the collider's local space.
            float resultX = worldScreenVector.x / 2f + wallWidth / 2f + objectWidth;

            colliders[0].size = new Vector2(wallWidth, wallHeight);
            colliders[0].offset = new Vector2(resultX, 0);

            colliders[1].size = new Vector2(wallWidth, wallHeight);
            colliders[1].offset = new Vector2(-resultX, 0);


        }

        #endregion
    }
}
