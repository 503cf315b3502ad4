/*
 * Shows a tutorial animation over the ball when GameStarted fires and destroys the tutorial object
 * on the first BallJump event. Destroying the object disables it first, so OnDisable removes both
 * subscriptions and it reacts to nothing afterwards.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class TutorialController : MonoBehaviour
    {
        [SerializeField]
        Animator anim;

        List<GameObject> tutorialObjects = new List<GameObject>();

        private void OnEnable()
        {
            EventManager.StartListening("BallJump", OnBallJump);
            EventManager.StartListening("GameStarted", OnGameStarted);
        }

        private void OnDisable()
        {
            EventManager.StopListening("BallJump", OnBallJump);
            EventManager.StopListening("GameStarted", OnGameStarted);
        }

        private void OnBallJump()
        {
            HideTutorial();
        }

        public void OnGameStarted()
        {
            ShowTutorial();
        }

        void ShowTutorial()
        {
            // Places this object at the ball's position in screen pixels. The ball is looked up
            // with FindObjectOfType on every call.
            transform.position = Camera.main.WorldToScreenPoint(FindObjectOfType<BallController>().transform.position);
            anim.SetTrigger("show");
        }

        public void HideTutorial()
        {
            Destroy(gameObject);
        }
    }
}
