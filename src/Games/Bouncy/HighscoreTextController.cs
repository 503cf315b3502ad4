/*
 * Plays the highscore text animation by setting an Animator trigger whenever the highscore text
 * event is raised.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class HighscoreTextController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction highscoreText;
        private Animator animController;
        private void Awake()
        {
            highscoreText = new UnityEngine.Events.UnityAction(ShowHighscoreText);
        }

        void OnEnable()
        {
            EventManager.StartListening(CityEvents.HIGHSCORE_TEXT, highscoreText);
        }

        void OnDisable()
        {
            EventManager.StopListening(CityEvents.HIGHSCORE_TEXT, highscoreText);
        }

        void Start()
        {
            // The Animator is fetched in Start, so the object needs an Animator and the event must
            // not arrive before Start.
            animController = gameObject.GetComponent<Animator>();
        }

        private void ShowHighscoreText()
        {
            animController.SetTrigger("highscore");
        }
    } 
}
