/*
 * Shows the shop's soft currency in this object's Text. It subscribes in Awake and unsubscribes in
 * OnDestroy, so the label keeps updating while disabled. The call right after subscribing fills in
 * the current value without waiting for a change.
 */
using H.Common;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Games.Bouncy {
    public class CoinAmountController : MonoBehaviour {
        private Text currentCoinText;

        private void Awake() {
            currentCoinText = GetComponent<Text>();

            HCommon.Shop.OnSoftCurrencyUpdate += UpdateCurrency;
            UpdateCurrency(HCommon.Shop.GetSoftCurrency());
        }

        private void UpdateCurrency(long newCurrencyValue) {
            currentCoinText.text = newCurrencyValue.ToString();
        }

        private void OnDestroy() {
            HCommon.Shop.OnSoftCurrencyUpdate -= UpdateCurrency;
        }
    }
}
