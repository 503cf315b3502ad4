/*
 * Plays a bounce sound when a Tag1 object hits this surface, louder for faster vertical impacts.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class SurfaceController : MonoBehaviour
    {
        [SerializeField]
        float minSoundVelocity = 3.5f;
        [SerializeField]
        float maxSoundVelocity = 7.5f;

        void OnCollisionEnter2D(Collision2D coll)
        {
            var go = coll.gameObject;
            if (go.CompareTag("Tag1"))
            {
                // Full volume is used when the object has no Rigidbody2D.
                var volumePercent = 1f;
                var rbody = go.GetComponent<Rigidbody2D>();
                if (rbody != null)
                {
                    volumePercent = Mathf.Abs(rbody.velocity.y);
                    // Maps the vertical speed linearly onto 0 to 1 between the two limits: 3.5 or
                    // below gives 0, 7.5 or above gives 1, and 5.5 gives 0.5.
                    volumePercent = (Mathf.Clamp(volumePercent, minSoundVelocity, maxSoundVelocity) - minSoundVelocity) / (maxSoundVelocity - minSoundVelocity);
                }
                SoundsController.Instance.PlayBounce(volumePercent);
            }
        }


    }
}
