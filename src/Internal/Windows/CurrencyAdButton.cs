using H.Common;
using H.Internal.Windows.InGameWindows.CurrencyAddAnimation;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    /// <summary>
    /// The result screen's banner that offers currency for watching an ad. It stays hidden until
    /// Show; a tap plays the ad, and its reward runs as the "+N" animation over the result window,
    /// at whose end the banner gives way to the next one.
    /// </summary>
    public class CurrencyAdButton : MonoBehaviour
    {
        [SerializeField] private Button button;

        private UnityAction onDone;

        private void Awake()
        {
            gameObject.SetActive(false);
        }

        public bool CanShowAd()
        {
            return HCommon.Interstital.CanShowCurrencyAd();
        }

        public void Show(UnityAction onDone)
        {
            this.onDone = onDone;
            button.onClick.AddListener(OnClick);
            gameObject.SetActive(true);
        }

        private void OnClick()
        {
            HCommon.Interstital.ShowCurrencyAd(OnAdEnd);
        }

        private void OnAdEnd(long currentCurrency, int reward)
        {
            // Looked up before hiding, as an inactive object finds no parent window.
            WindowResult window = GetComponentInParent<WindowResult>();
            gameObject.SetActive(false);
            window.SpawnCurrencyAdAnimation().Play(new AnimParams(HCommon.Config.GetGameConfig().EconomyConfig.SoftCurrencyIcon,
                currentCurrency, reward, HCommon.Config.GetGameConfig().Font, onDone));
        }
    }
}
