using System.Linq;
using H.Common;
using H.Common.Analytics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AnalyticsTests : World
    {
        [Fact]
        public void LoggedEventReachesExactlyTheTargetsOfItsFlags()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();

            HCommon.Analytics.LogCustomEvent(new CustomEventData("first_test", "menu", AnalyticsTarget.HBI | AnalyticsTarget.Tenjin));
            HCommon.Analytics.LogCustomEvent(new CustomEventData("second_test", "menu", AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));

            Assert.Equal(new[] { "Tenjin", "HBI" }, Targets("first_test"));
            Assert.Equal(new[] { "Firebase Analytics", "AppsFlyer" }, Targets("second_test"));
            Assert.Contains("st1: menu, sku: bouncy", Engine.LogLines.Single(line => line.StartsWith("HBI: first_test")));
        }

        private static string[] Targets(string eventName)
        {
            return Engine.LogLines.Where(line => line.Contains(eventName)).Select(line => line.Substring(0, line.IndexOf(':'))).ToArray();
        }
    }
}
