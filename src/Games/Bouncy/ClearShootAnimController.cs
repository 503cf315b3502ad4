/*
 * Sets its own Text to a given message and fires the clearShoot animation. Other code reaches it
 * through the static Instance assigned in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class ClearShootAnimController : MonoBehaviour
    {
        public static ClearShootAnimController Instance;
        Animator animController;
        Text textMsg;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The Animator and Text are fetched here in Start, so AnimationText needs this object's
        /// Start to have run first.
        /// </summary>
        void Start()
        {
            animController = gameObject.GetComponent<Animator>();
            textMsg = gameObject.GetComponent<Text>();
        }

        public void AnimationText(string _text)
        {
            textMsg.text = _text;
            animController.SetTrigger("clearShoot");
        }
    }
}
