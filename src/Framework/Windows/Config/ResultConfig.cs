using System.Collections.Generic;
using H.Framework.Config;
using UnityEngine;

namespace H.Framework.Windows.Config
{
    [CreateAssetMenu(fileName = "ResultConfig.asset", menuName = "Dorrania/Config/ResultConfig")]
    public class ResultConfig : AbstractConfig
    {
        [SerializeField] bool summaryScreenSkip;

        public bool resultBannerEnabled = true;
        public int currencyBannerShownCount;
        public bool advancedButtonsEnabled;
        public int gamesCountToAdvancedButtons;
        public List<UrlButtonData> advancedPlayerButtons = new List<UrlButtonData>();

        /// <summary>
        /// With this set, a lost game restarts at once instead of showing the result screen.
        /// </summary>
        public bool SummaryScreenSkip
        {
            get
            {
                return summaryScreenSkip;
            }
        }
    }
}
