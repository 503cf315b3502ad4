/*
 * Shows a "COMBO xN" text and plays one of two animations. Other code reaches it through the
 * static Instance assigned in Awake; its Animator and Text are fetched in Start.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Bouncy
{
    public class ComboMsgController : MonoBehaviour
    {
        public static ComboMsgController Instance;
        int comboAmount;
        Animator animController;
        Text text;
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {
            animController = gameObject.GetComponent<Animator>();
            text = gameObject.GetComponent<Text>();
        }

        public void ShowMsg(int _comboAmount, int _anim)
        {
            text.text = "COMBO x" + _comboAmount.ToString();

            // Any value other than 0 selects superCombo. TriggerCombo in ScoreController passes 0.
            if (_anim == 0)
            {
                animController.SetTrigger("combo");
            }
            else
            {
                animController.SetTrigger("superCombo");
            }

            
        }
    }
}
