/*
 * Plays one of three spectator Animator triggers at random, once every delay seconds.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class StadiumVieversController : MonoBehaviour
    {
        public float delay;
        float countdown;
        Animator animatorController;
        string[] animTriggers = new string[3]{ "viewer01", "viewer02", "viewer03" };

        void Start()
        {
            countdown = delay;
            animatorController = gameObject.GetComponent<Animator>();
        }

        void Update()
        {
            // When the countdown reaches zero, a trigger fires and the countdown restarts from
            // delay. With delay at zero, a trigger fires every frame.
            if (countdown <= 0)
            {
                PlayRandomAnimation();
                countdown = delay;
            }
            else
            {
                countdown -= Time.deltaTime;
            }
        }

        void PlayRandomAnimation()
        {
            // The int overload excludes the upper bound, giving 0, 1 or 2 to index the three
            // names.
            int _random = Random.Range(0, 3);
            animatorController.SetTrigger(animTriggers[_random]);
        }
    }
}
