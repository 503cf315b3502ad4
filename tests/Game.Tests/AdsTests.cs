/*
 * Checks the restart interstitial's timing: with its delay set to 5 seconds through the
 * interstitial config, a restart ad request is refused until that delay has passed since boot, and
 * again since the last ad shown.
 */
using H.Common;
using H.Framework;
using H.Framework.Interstitial;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : World
    {
        [Fact]
        public void RestartInterstitialWaitsItsDelayAfterTheStartAndAfterEachOne()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            HFramework.Config.GetConfig<InterstitialConfig>().ApplyConfig("{\"restartInterstitialDelay\":5}");
            Engine.Wait(1f);

            // The timeline runs as follows: refused at 1 s, shown at 5 s, refused at 9 s (4 s
            // after that ad), and shown at 12.5 s.
            HCommon.Interstital.ShowRestartAdVideo();
            Assert.False(HFramework.Ads.IsPlayingAd());
            Engine.Wait(4f);
            HCommon.Interstital.ShowRestartAdVideo();
            Assert.True(HFramework.Ads.IsPlayingAd());
            Engine.Wait(4f);
            HCommon.Interstital.ShowRestartAdVideo();
            Assert.False(HFramework.Ads.IsPlayingAd());
            Engine.Wait(3.5f);
            HCommon.Interstital.ShowRestartAdVideo();
            Assert.True(HFramework.Ads.IsPlayingAd());
        }
    }
}
