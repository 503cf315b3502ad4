/*
 * Publishes a static instance that GameTimer uses to fire the "pulse" animator trigger on the time
 * bar when the timer launches or resets.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class TimePulseAnimController : MonoBehaviour
    {

        public static TimePulseAnimController Instance;

        [SerializeField] private Animator animController;

        private void Awake()
        {
            Instance = this;
        }

        public void PulseTimeBar()
        {
            animController.SetTrigger("pulse");
        }
    }
}
