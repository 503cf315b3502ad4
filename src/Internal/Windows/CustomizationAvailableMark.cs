/*
 * Keeps a marker visible only while the economy reports that at least one item can be bought.
 * Start makes the first check, and the handler subscribed in Awake repeats it after each
 * customization purchase until OnDestroy.
 */
using H.Common;
using H.Framework;
using UnityEngine;

namespace H.Internal.Windows
{
    public class CustomizationAvailableMark : MonoBehaviour
    {
        private void Start()
        {
            ShowWhenAvailable();
        }

        private void ShowWhenAvailable()
        {
            bool active = HFramework.Economy.CanBuyAnyItem();
            gameObject.SetActive(active);
        }

        private void Awake()
        {
            // Re-checked after every purchase, also while hidden. Paired with the unsubscribe in
            // OnDestroy.
            HCommon.Game.OnCustomizationBought += ShowWhenAvailable;
        }

        private void OnDestroy()
        {
            HCommon.Game.OnCustomizationBought -= ShowWhenAvailable;
        }
    }
}
