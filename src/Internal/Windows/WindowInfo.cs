/*
 * An info or confirmation window with a title, body text and optional cancel and OK actions.
 * SetContent stores the actions and hides the buttons whose action is null. It also starts a
 * coroutine that blanks both texts and animates them in after the window's show delay plus open
 * animation. The button handlers run the stored action, if any, and then play a tap sound.
 */
using System.Collections;
using DG.Tweening;
using H.Common;
using H.Common.Analytics;
using H.Framework.Windows.Extensions;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class WindowInfo : WindowFromPoint
    {
        private const string WINDOW_EXIT = "QUIT";

        [SerializeField]
        private Text titleField;

        [SerializeField]
        private Text textField;

        private UnityAction cancelAction;
        private UnityAction okAction;

        [SerializeField]
        private GameObject closeButton;

        [SerializeField]
        private GameObject cancelButton;

        [SerializeField]
        private GameObject okButton;

        [SerializeField]
        private float fieldsAnimationTime = 0.5f;

        public void SetContent(string title, string text, UnityAction cancelAction, UnityAction okAction)
        {
            StartCoroutine(SetAnimatedText(showDelay + openAnimationDuration, title, text));

            this.cancelAction = cancelAction;
            // A null cancel action hides both the cancel and close buttons. Otherwise
            // CloseableWindow is attached, and its CanCloseWindow answers from the CanvasGroup's
            // interactable flag.
            if (cancelAction == null)
            {
                cancelButton.SetActive(false);
                closeButton.SetActive(false);
            }
            else
            {
                gameObject.AddComponent<CloseableWindow>();
            }

            this.okAction = okAction;
            if (okAction == null)
            {
                okButton.SetActive(false);
            }
        }

        private IEnumerator SetAnimatedText(float delay, string title, string text)
        {
            // Cleared at once so earlier text never shows during the opening delay.
            titleField.text = string.Empty;
            textField.text = string.Empty;

            // The wait uses real time and is unaffected by the time scale.
            yield return new WaitForSecondsRealtime(delay);

            titleField.AnimateText(title, fieldsAnimationTime);
            textField.AnimateText(text, fieldsAnimationTime);
        }

        [UsedImplicitly]
        public void OnClickCancel()
        {
            if (cancelAction != null)
            {
                cancelAction.Invoke();
            }

            // The tap sound plays whether or not an action was set.
            HCommon.Audio.PlayTapDown();
        }

        [UsedImplicitly]
        public void OnClickOk()
        {
            if (okAction != null)
            {
                okAction.Invoke();
            }

            HCommon.Audio.PlayTapDown();
        }

        private void LateUpdate()
        {
            // Each Escape press logs a "game_exit_no" event; this method does nothing else on that
            // key.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                HCommon.Analytics.LogCustomEvent(new CustomEventData("game_exit_no", AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_EXIT,
                    AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
            }
        }
    }
}
