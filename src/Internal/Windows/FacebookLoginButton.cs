/*
 * Drives a Facebook connect button. It shows whether the player is connected through an Animator
 * bool and a status label, and shows a soft-currency bonus label only while disconnected. Start
 * reads the login state first, because the reward view depends on isConnected. It then subscribes
 * to the login-completed event, which OnDestroy removes. A click starts a login when disconnected
 * and otherwise hides an enclosing info window.
 */
using H.Common;
using H.Framework.Config;
using H.Framework.Utils;
using H.Internal.Listeners;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Animator))]
    public class FacebookLoginButton : MonoBehaviour
    {
        private const string FACEBOOK_CONNECTED = "CONNECTED";
        private const string FACEBOOK_CONNECT = "CONNECT";
        
        [SerializeField]
        private Text rewardValueField;
        
        [SerializeField]
        private Image rewardCurrencyIcon;
        
        [SerializeField]
        private Text connectionStatusText;

        /// <summary>
        /// Protected so subclasses can branch on it in OnClick; only UpdateButtonState refreshes
        /// it.
        /// </summary>
        protected bool isConnected;
        
        private void Start()
        {
            UpdateButtonState();
            UpdateRewardView();
            HCommon.Social.OnLogInFBCompleted += OnLogInCompleted;
            // Obtains the FacebookLoginListener singleton instance after the login event
            // subscription is in place.
            Singleton<FacebookLoginListener>.GetInstance();
        }

        private void UpdateButtonState()
        {
            isConnected = HCommon.Social.IsFBLoggedIn();
            PlayChangeAnimation(isConnected);
        }
        
        private void UpdateRewardView()
        {
            if (isConnected)
            {
                DisableReward();
                return;
            }
            
            var economy = HCommon.Config.GetGameConfig().EconomyConfig;
            // The bonus row appears only while disconnected and the configured bonus is positive;
            // a zero or negative bonus hides it, as does being connected.
            if (economy.FacebookLoginCurrencyBonus > 0)
            {
                rewardCurrencyIcon.gameObject.SetActive(true);
                rewardCurrencyIcon.sprite = economy.SoftCurrencyIcon;
                rewardCurrencyIcon.preserveAspect = true;
                rewardValueField.gameObject.SetActive(true);
                // Formatted without decimals and prefixed with a plus sign, e.g. a bonus of 25
                // reads "+25".
                rewardValueField.text = "+" + economy.FacebookLoginCurrencyBonus.ToString("0");
            }
            else
            {
                DisableReward();
            }
        }

        private void DisableReward()
        {
            rewardValueField.gameObject.SetActive(false);
            rewardCurrencyIcon.gameObject.SetActive(false);
        }

        public virtual void OnClick()
        {
            if (!isConnected)
            {
                HCommon.Social.LogInFacebook();
            }
            else
            {
                TryCloseParentWindow();
            }
        }

        private void TryCloseParentWindow()
        {
            // GetComponentInParent returns the nearest WindowFromPoint up the hierarchy, and it is
            // hidden only if that window is a WindowInfo; any other window type is left open.
            var parent = GetComponentInParent<WindowFromPoint>();
            if (parent != null)
            {
                var info = parent as WindowInfo;
                if (info != null)
                {
                    info.Hide();
                }
            }
        }

        private void OnLogInCompleted(bool isFirstTimeSignIn)
        {
            // Re-reads the login state. A completed login hides the reward row, while a result
            // that is still disconnected leaves the row as it was.
            UpdateButtonState();
            if (isConnected)
            {
                DisableReward();
            }
        }
        
        private void PlayChangeAnimation(bool isConnected)
        {
            var animator = GetComponent<Animator>();
            // The Animator parameter "isEnabled" mirrors the connection state, and the label
            // switches between CONNECTED and CONNECT.
            animator.SetBool("isEnabled", isConnected);
            connectionStatusText.text = isConnected ? FACEBOOK_CONNECTED : FACEBOOK_CONNECT;
        }
        
        private void OnDestroy()
        {
            // The unsubscribe is skipped while GameController reports that the game is quitting.
            if (!GameController.IsQuitting)
            {
                HCommon.Social.OnLogInFBCompleted -= OnLogInCompleted;
            }
        }
    }
}
