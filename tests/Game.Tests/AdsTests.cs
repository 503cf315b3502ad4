using H.Common;
using H.Common.Ads;
using H.Framework;
using H.Framework.Interstitial;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : World
    {
        [Fact]
        public void ContinueVideoCallsBackFinishedAndClosesTheLoader()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            Engine.Wait(1f);
            Assert.True(HCommon.Ads.IsAdReady(AdType.Rewarded));
            AdsResult result = AdsResult.Failed;

            HCommon.Ads.ShowContinueVideo((r, provider) => result = r);
            Engine.Frame();
            Assert.Contains("AsyncLoader", Start.Game.Show());
            Engine.Wait(2.5f);

            Assert.Equal(AdsResult.Finished, result);
            Assert.DoesNotContain("AsyncLoader", Start.Game.Show());
            Assert.Contains(Engine.LogLines, line => line.StartsWith("HBI: video_finished") && line.Contains("st2: continue, st3: finished"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void CurrencyAdGrantsItsAmountToTheWallet()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            HCommon.Shop.TryAddSoftCurrency(5);
            Engine.Wait(1f);
            Assert.True(HCommon.Interstital.CanShowCurrencyAd());
            int amount = HFramework.Config.GetConfig<InterstitialConfig>().CurrencyAdAmount;
            long[] paid = null;

            HCommon.Interstital.ShowCurrencyAd((balance, added) => paid = new[] { balance, added });
            Engine.Wait(2.5f);

            Assert.Equal(new long[] { 5, amount }, paid);
            Assert.Equal(5 + amount, HCommon.Shop.GetSoftCurrency());
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void RestartInterstitialWaitsItsDelayAfterTheStartAndAfterEachOne()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            HFramework.Config.GetConfig<InterstitialConfig>().ApplyConfig("{\"restartInterstitialDelay\":5}");
            Engine.Wait(1f);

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
