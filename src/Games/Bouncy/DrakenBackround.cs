/*
 * Shows a darkening sprite while fire is active. The sprite is enabled on "SetFire" and disabled
 * on "ResetCombo".
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class DrakenBackround : MonoBehaviour
    {
        [SerializeField] SpriteRenderer s;

        private void OnEnable()
        {
            EventManager.StartListening("SetFire", Darken);
            EventManager.StartListening("ResetCombo", Lighten);
        }

        private void OnDisable()
        {
            EventManager.StopListening("SetFire", Darken);
            EventManager.StopListening("ResetCombo", Lighten);
        }

        /// <summary>
        /// Hides the sprite at start, so the scene begins light even if the sprite was left enabled
        /// in the scene.
        /// </summary>
        private void Start()
        {
            Lighten();
        }

        private void Darken()
        {
            s.enabled = true;
        }

        private void Lighten()
        {
            s.enabled = false;
        }
    }
}
