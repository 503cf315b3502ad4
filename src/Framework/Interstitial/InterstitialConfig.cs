using H.Framework.Config;
using UnityEngine;

namespace H.Framework.Interstitial
{
    [CreateAssetMenu(fileName = "InterstitialConfig.asset", menuName = "Dorrania/Config/InterstitialConfig")]
    public class InterstitialConfig : AbstractConfig
    {
        [SerializeField] int restartInterstitialDelay = 180;
        [SerializeField] int currencyAdAmount;

        /// <summary>
        /// Seconds after the start and after each restart interstitial before the next may show,
        /// so that quick restarts don't meet an ad every time.
        /// </summary>
        public int RestartInterstitialDelay
        {
            get
            {
                return restartInterstitialDelay;
            }
        }

        /// <summary>
        /// Soft currency that a watched currency ad gives; with none the ad isn't offered.
        /// </summary>
        public int CurrencyAdAmount
        {
            get
            {
                return currencyAdAmount;
            }
        }
    }
}
