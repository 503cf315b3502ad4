/*
 * Checks the soft-currency wallet. It covers adding and spending with the events each raises, and
 * a store pack that pays out only once the store reports payment. It also covers merging a local
 * wallet with one written to the test server from another device. The merge test writes both sides
 * before a relaunch and checks the combined result after it.
 */
using System.Collections.Generic;
using H.Common;
using H.Framework;
using H.Framework.Config;
using H.Framework.PlayerSave;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EconomyTests : World
    {
        [Fact]
        public void SoftCurrencyAddedAndSpentChangesTheWalletAndTellsListeners()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            List<long> updates = new List<long>();
            List<PlayerGameWalletSave> wallets = new List<PlayerGameWalletSave>();
            HCommon.Shop.OnSoftCurrencyUpdate += updates.Add;
            HFramework.Economy.OnGameWalletUpdate += wallets.Add;

            Assert.True(HCommon.Shop.TryAddSoftCurrency(30));
            Assert.True(HCommon.Shop.TryRemoveSoftCurrency(10));
            // Removing 21 from 20 fails and raises no event, so listeners saw only the balances 30
            // and 20.
            Assert.False(HCommon.Shop.TryRemoveSoftCurrency(21));

            Assert.Equal(new long[] { 30, 20 }, updates);
            // Each wallet event passes a wallet save; both recorded entries are compared with the
            // save now returned.
            Assert.Equal(new[] { HCommon.Save.GetGameWallet(), HCommon.Save.GetGameWallet() }, wallets);
            Assert.Equal(20, HCommon.Save.GetGameWallet().GameCurrency);
        }

        [Fact]
        public void CurrencyPackArrivesOnlyWhenTheStoreTakesThePayment()
        {
            if (this.Isolated()) return;
            // Overwrites the loaded economy asset before boot reads it, so the first soft-currency
            // item is a 100-coin pack.
            JsonUtility.FromJsonOverwrite("{\"softCurrencyShopItems\": [{\"id\": \"com.hb.bouncy.currency.1\", \"amount\": 100}]}", Resources.Load<GameEconomyConfig>("Configs/BouncyEconomy"));
            Start.Game.Boot();
            SoftCurrencyShopItem pack = HCommon.Shop.GetSoftCurrencyShopItems()[0];

            // While UnityPurchasing.Paid is false the buy call is accepted, yet no coins arrive
            // after a frame; once it is set, the next buy pays 100.
            Assert.True(HCommon.Shop.TryBuyItem(pack));
            Engine.Frame();
            Assert.Equal(0, HCommon.Shop.GetSoftCurrency());
            UnityEngine.Purchasing.UnityPurchasing.Paid = true;
            Assert.True(HCommon.Shop.TryBuyItem(pack));
            Engine.Frame();
            Assert.Equal(100, HCommon.Shop.GetSoftCurrency());
        }

        [Fact]
        public void WalletMergeKeepsEachDevicesCoinsItemsAndPurchases()
        {
            if (this.Isolated()) return;
            // Offline, so the 30 coins and the city background go only into the local wallet
            // before the server copy is written.
            GameServer.Database.Offline = true;
            Start.Game.Boot();
            HCommon.Shop.TryAddSoftCurrency(30);
            HCommon.Shop.TryBuyItem(HCommon.Shop.GetVanityShop("Background").VanityItemsShopList.Find(x => x.ID == "city"), "Background");
            GameServer.Database.Offline = false;
            // The server wallet from another device holds a balance of 50 over 2 transactions, a
            // receipt worth 40, and ball 2.
            SaveTests.Server().Set(SavePathBuilder.BuildWalletSavePath(HFramework.Auth.CurrentUser.UId, "Bouncy"),
                "{\"transactionsData\":[{\"deviceID\":\"other\",\"balance\":50,\"transactions\":2}],\"iapTransactionsData\":[{\"receiptID\":\"r1\",\"buyAmount\":40}]," +
                "\"vanityItemsInCategoriesPossesion\":[{\"vanityItemsIds\":[\"2\"],\"category\":\"Ball\"}]}", null, null);
            Engine.Frame();
            this.Restart(nameof(BothWalletsAreMerged));
        }

        private void BothWalletsAreMerged()
        {
            Start.Game.Boot();
            // The local 15 (30 less the city background) plus 50 from the other device plus 40
            // from the receipt gives 105.
            Assert.Equal(15 + 50 + 40, HCommon.Shop.GetSoftCurrency());
            // Items merge per category: the local background joins the server's ball.
            Assert.Equal(new[] { "city" }, HFramework.Economy.GetItems("Background"));
            Assert.Equal(new[] { "2" }, HFramework.Economy.GetItems("Ball"));
        }
    }
}
