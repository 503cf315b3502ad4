/*
 * Shows the soft-currency amount next to the economy config's soft-currency icon, or hides both
 * when the config has no icon. Start sets the icon. Only when autoUpdate is set does it also show
 * the current shop balance and subscribe to the shop's update event. OnDestroy removes that
 * subscription unless the game is quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using H.Common;

namespace H.Common{
    public class DorraniaSoftCurrencyCounter : MonoBehaviour 
    {
        [SerializeField]
        private bool autoUpdate;

        [SerializeField]
        private Image icon;

        [SerializeField]
        private Text field;

        private bool isDisabled = false;

        public Image Icon
        {
            get { return icon; }
        }

        public Text Field
        {
            get { return field; }
        }
            
        public bool IsDisabled
        {
            get { return isDisabled; }
        }

        void Start()
        {
            if(HCommon.Config.GetGameConfig().EconomyConfig.SoftCurrencyIcon == null)
            {
                DisableSoftCurrencyCounter();
                return;
            }

            icon.sprite = HCommon.Config.GetGameConfig().EconomyConfig.SoftCurrencyIcon;
                    
            // Without autoUpdate the text keeps whatever it already holds, and other code can set
            // it through Field.
            if (!autoUpdate) return;

            OnSoftCurrencyUpdate(HCommon.Shop.GetSoftCurrency());
            HCommon.Shop.OnSoftCurrencyUpdate += OnSoftCurrencyUpdate;
        }
            
        private void OnSoftCurrencyUpdate(long currAmount)
        {
            // The "0" format prints the whole number with no group separators, so 1234567 shows as
            // "1234567".
            field.text = currAmount.ToString("0");
        }

        public void DisableSoftCurrencyCounter()
        {
            icon.gameObject.SetActive(false);
            field.gameObject.SetActive(false);
            // Other code can read this flag through IsDisabled to see that the counter was hidden
            // for a missing icon.
            isDisabled = true;
        }

        void OnDestroy()
        {
            if (!GameController.IsQuitting)
            {
                HCommon.Shop.OnSoftCurrencyUpdate -= OnSoftCurrencyUpdate;
            }
        }
    }
}
