/*
 * Checks how game saves reach the cloud. A save written offline is merged with a newer cloud copy
 * before it goes up, and progress made before sign-in follows the player to the signed-in account.
 * Server connects to the database at the configured URL, and RetentionBonusTests also uses it to
 * seed saves.
 */
using H.Common;
using H.Framework;
using H.Framework.Config;
using H.Framework.PlayerSave;
using H.Games.Bouncy;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SaveTests : World
    {
        /// <summary>
        /// The merged save takes the cloud's best score of 100 over the local 42, and the local 5
        /// games played over the cloud's 1. The uploaded JSON must hold both.
        /// </summary>
        [Fact]
        public void SaveMadeOfflineIsMergedWithAnotherDevicesBeforeItGoesUp()
        {
            if (this.Isolated()) return;
            GameServer.Database.Offline = true;
            Start.Game.Boot();
            BasketSaveData save = HCommon.Save.GetGameSave<BasketSaveData>();
            save.SetBestScore(42);
            save.SetGamesPlayed(5);
            HCommon.Save.SaveGame(save);
            Engine.Wait(1f);
            GameServer.Database.Offline = false;
            string path = SavePathBuilder.BuildPath(HFramework.Auth.CurrentUser.UId, "Bouncy");
            // Written after coming back online, this plays the part of another device's newer
            // save.
            Server().Set(path, "{\"bestScore\":100,\"gamesPlayed\":1}", null, null);
            Engine.Frame();

            HCommon.Save.SaveGame(save);
            Engine.Wait(1f);
            string cloud = null;
            // Get answers through a callback, so a frame runs before cloud is read.
            Server().Get(path, json => cloud = json, null);
            Engine.Frame();

            Assert.Equal(new long[] { 100, 5 }, new[] { save.GetBestScore(), save.GetGamesPlayed() });
            Assert.Contains("\"bestScore\":100,\"rank\":0,\"gamesPlayed\":5", cloud);
        }

        [Fact]
        public void ProgressMadeBeforeSignInMovesToTheSignedInAccount()
        {
            if (this.Isolated()) return;
            // With auth offline, boot ends with a user id that must change once auth comes back.
            Firebase.Auth.FirebaseAuth.Offline = true;
            Start.Game.Boot();
            string offlineUid = HFramework.Auth.CurrentUser.UId;
            BasketSaveData save = HCommon.Save.GetGameSave<BasketSaveData>();
            save.SetBestScore(42);
            HCommon.Save.SaveGame(save);
            HCommon.Shop.TryAddSoftCurrency(30);
            Firebase.Auth.FirebaseAuth.Offline = false;
            // Twenty seconds gives the sign-in time to finish and carry over the best score of 42
            // and the 30 coins.
            Engine.Wait(20f);

            Assert.NotEqual(offlineUid, HFramework.Auth.CurrentUser.UId);
            Assert.Equal(42, HCommon.Save.GetGameSave<BasketSaveData>().GetBestScore());
            Assert.Equal(30, HCommon.Shop.GetSoftCurrency());
        }

        internal static GameServer.Database Server()
        {
            return GameServer.Database.Connect(HFramework.Config.GetConfig<DatabaseConfig>().DatabaseURL);
        }
    }
}
