/*
 * A window that logs an "about_closed" analytics event, with menu and options values, to three
 * analytics targets after the base hide logic runs.
 */
using H.Common;
using H.Common.Analytics;

namespace H.Internal.Windows
{
    public class WindowAbout : WindowFromPoint
    {
        protected override void OnHide()
        {
            base.OnHide();
            LogAboutHide();
        }
        
        private void LogAboutHide()
        {
            HCommon.Analytics.LogCustomEvent(new CustomEventData("about_closed", AnalyticsConst.VALUE_MENU,
                AnalyticsConst.VALUE_OPTIONS, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
        }
            
    }
}
