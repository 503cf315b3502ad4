/*
 * Plays the point animation each time UiAnimGetPoint fires, an event ScoreController raises on
 * every counted score.
 */
using UnityEngine;
using UnityEngine.Events;
namespace H.Games.Bouncy
{
    public class GetPointAnimController : MonoBehaviour
    {
	private UnityEngine.Events.UnityAction getPointShot;


        void Awake ()
        {
            // Storing the delegate once means OnEnable and OnDisable add and remove the same
            // object.
            getPointShot = GetPointShot;
        }

    	private void OnEnable ()
    	{
            EventManager.StartListening ("UiAnimGetPoint", getPointShot);
    	}

            private void OnDisable ()
            {
               EventManager.StopListening ("UiAnimGetPoint", getPointShot);
            }

        Animator animController;
        /// <summary>
        /// The Animator is fetched in Start, after OnEnable has already subscribed.
        /// </summary>
        void Start()
        {
            animController = gameObject.GetComponent<Animator>();
        }

        void GetPointShot()
        {
            animController.SetTrigger("point");
        }
    }
}
