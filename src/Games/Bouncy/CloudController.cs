/*
 * Moves a cloud steadily along its own right axis.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class CloudController : MonoBehaviour
    {
        public float speed;
        public int direction;

        void Update()
        {
            MoveCloud();
        }

        private void MoveCloud()
        {
            transform.position += transform.right * direction * speed * Time.deltaTime;
        }

        private void OnBecameInvisible()
        {
            // Once no camera sees the cloud, x is mirrored about zero, so 12 becomes -12 and the
            // cloud returns from the other side.
            transform.position = new Vector2(-transform.position.x, transform.position.y);
        }
    } 
}
