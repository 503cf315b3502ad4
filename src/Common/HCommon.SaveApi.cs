using System;
using H.Framework;
using H.Framework.Config;
using H.Framework.PlayerSave;
using H.Internal;
using H.Internal.Save;
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Access save api using this object.
        /// </summary>
        public static class Save
        {
            /// <summary>
            /// Lazily set by InitSave.
            /// </summary>
            private static ISaveController saveController;

            /// <summary>
            /// Access runs InitSave first, so the controller is made on demand.
            /// </summary>
            private static ISaveController SaveController
            {
                get
                {
                    // Ensures a controller exists before use.
                    InitSave();
                    // Not null after InitSave.
                    return saveController;
                }
            }

            /// <summary>
            /// Initializes save api / service.
            /// </summary>
            public static void InitSave()
            {
                // Only acts while nothing is held; after that calls do nothing.
                if (saveController == null)
                {
                    // A search comes first so a scene-placed controller is reused.
                    if (!FindSaveController())
                        CreateSaveController();
                }
            }

            /// <summary>
            /// The new object gets DontDestroyOnLoad before SaveController, so the save object
            /// outlives scene loads.
            /// </summary>
            private static void CreateSaveController()
            {
                // Named "SaveController".
                GameObject saveObject = new GameObject("SaveController");
                // Keeps the object across scene changes.
                saveObject.AddComponent<H.Framework.Utils.DontDestroyOnLoad>();
                // The component becomes the held controller.
                saveController = saveObject.AddComponent<SaveController>();
            }

            /// <summary>
            /// Also sets the field as a side effect, even to null.
            /// </summary>
            private static bool FindSaveController()
            {
                // FindObjectOfType looks only for active objects.
                saveController = UnityEngine.Object.FindObjectOfType<SaveController>();
                // False means the caller must create one.
                return saveController != null;
            }

            /// <summary>
            /// Get game save object of type T. Only AbstractGameSave inheritance is valid as type.
            /// </summary>
            /// <typeparam name="T">GameSaveData inheritance is used with T.</typeparam>
            public static T GetGameSave<T>() where T: AbstractSaveData
            {
                // Non-local read.
                return GetGameSave<T>(false);
            }

            /// <summary>
            /// Get game save object of type T locally. Only AbstractGameSave inheritance is valid as type.
            /// </summary>
            /// <typeparam name="T">GameSaveData inheritance is used with T.</typeparam>
            public static T GetLocalGameSave<T>() where T : AbstractSaveData
            {
                // Local-only read.
                return GetGameSave<T>(true);
            }

            /// <summary>
            /// The cloud save in config is used as the default when present, otherwise the local
            /// one.
            /// </summary>
            private static T GetGameSave<T>(bool local) where T : AbstractSaveData
            {
                // Needs a current game config.
                GameConfig config = Config.GetGameConfig();

                // When CloudSave is null, LocalSave is the default.
                GameSaveData save = config.CloudSave == null ? config.LocalSave : config.CloudSave;

                // The local path asks for GameSaveData and casts to T with as; a wrong T gives
                // null instead of an exception.
                if (local)
                    return HFramework.PlayerSave.GetSaveLocal<GameSaveData>(PathToCurrentGame(), save) as T;
                else
                    return (HFramework.PlayerSave.GetSave(PathToCurrentGame(), save)) as T;
            }

            /// <summary>
            /// Get game wallet save
            /// </summary>
            public static PlayerGameWalletSave GetGameWallet()
            {

                // Comes from the economy first; a stored wallet is used when present.
                PlayerGameWalletSave playerGameWalletSave = HFramework.Economy.GetGameWallet();
                // Null means no wallet yet, so one is made.
                if (playerGameWalletSave == null)
                {
                    // The path depends on the user id and game name, so both must be set.
                    string walletPath = SavePathBuilder.BuildWalletSavePath(HFramework.Auth.CurrentUser.UId, Config.GetGameConfig().GameName);
                    // The initial wallet comes from the game's economy config.
                    PlayerGameWalletSave initGameWallet = Config.GetGameConfig().EconomyConfig.GameWalletSave;
                    // The default is used when nothing is saved at the path.
                    playerGameWalletSave = HFramework.PlayerSave.GetSave<PlayerGameWalletSave>(walletPath, initGameWallet);
                    // SetupGameWallet runs after the read; the returned object is the one GetSave
                    // gave back.
                    HCommon.Save.SetupGameWallet();
                }

                // The wallet from the economy, or the one loaded above.
                return playerGameWalletSave;
            }

            /// <summary>
            /// Save given game save with specific type T based on use of cloud for this game.
            /// </summary>
            /// <typeparam name="T">GameSaveData inheritance.</typeparam>
            /// <param name="save">Game save object which will be saved.</param>
            /// <param name="local">True if it should be saved locally, false otherwise</param>
            public static void SaveGame<T>(T save, bool local = false) where T : AbstractSaveData
            {
                // The path is the current game's save.
                if (local)
                {
                    // Local write.
                    HFramework.PlayerSave.SetSaveLocal(PathToCurrentGame(), save);
                }
                else
                {
                    // Non-local write.
                    HFramework.PlayerSave.SetSave(PathToCurrentGame(), save);
                }
            }

            /// <summary>
            /// Save given wallet save with specific type T based on use of cloud for this game.
            /// </summary>
            /// <typeparam name="T">WalletSaveData inheritance.</typeparam>
            /// <param name="save">Member save object which will be saved.</param>
            public static void SaveWallet<T>(T wallet, bool locally = false) where T : AbstractSaveData
            {
                // The path is the game wallet, not the player wallet.
                if (locally)
                {
                    // Local write.
                    HFramework.PlayerSave.SetSaveLocal(PathToCurrentGameWallet(), wallet);
                }
                else
                {
                    // Non-local write.
                    HFramework.PlayerSave.SetSave(PathToCurrentGameWallet(), wallet);
                }
            }

            /// <summary>
            /// Save given wallet save with specific type T.
            /// </summary>
            /// <typeparam name="T">WalletSaveData inheritance.</typeparam>
            /// <param name="save">Member save object which will be saved.</param>
            public static void SavePlayerWallet<T>(T wallet, bool locally = false) where T : AbstractSaveData
            {
                // The player wallet path has no game name, so it is shared across games.
                if (locally)
                {
                    // Local write.
                    HFramework.PlayerSave.SetSaveLocal(PathToCurrentWallet(), wallet);
                }
                else
                {
                    // Non-local write.
                    HFramework.PlayerSave.SetSave(PathToCurrentWallet(), wallet);
                }
            }

            /// <summary>
            /// Save given game save of type T to specific gameName. (Wallet is unaffected.)
            /// </summary>
            /// <typeparam name="T">GameSaveData inheritance.</typeparam>
            /// <param name="save">Game save object which will be saved.</param>
            /// <param name="gameName">Game to which it should be saved.</param>
            public static void SaveGame<T>(T save, string gameName) where T : AbstractSaveData
            {
                // Writes under the given game name, not the current one.
                string path = SavePathBuilder.BuildPath(HFramework.Auth.CurrentUser.UId, gameName);
                // Always non-local.
                HFramework.PlayerSave.SetSave(path, save);
            }

            /// <summary>
            /// Returns profile save of the current game.
            /// </summary>
            public static PlayerProfileSave GetProfile()
            {
                // The profile path has no game, so it is the same for every game.
                return SaveController.GetPlayerProfile(PathToCurrentProfile());
            }

            /// <summary>
            /// Save profile to cloud.
            /// </summary>
            public static void SaveProfile(PlayerProfileSave profile, bool locally = false)
            {
                // Same path for both branches.
                if (locally)
                {
                    // Local write.
                    HFramework.PlayerSave.SetSaveLocal<PlayerProfileSave>(PathToCurrentProfile(), profile);
                }
                else
                {
                    // Non-local write.
                    HFramework.PlayerSave.SetSave<PlayerProfileSave>(PathToCurrentProfile(), profile);
                }
            }

            /// <summary>
            /// Save statistics save object to local/remote based on parameter.
            /// </summary>
            /// <param name="statistics">Object which will be saved</param>
            /// <param name="locally">True if it should be saved locally, false (default) otherwise</param>
            public static void SaveStatistics(StatisticsSaveData statistics, bool locally = false)
            {
                // IsGame picks between the per-game and per-profile statistics paths.
                string path = statistics.IsGame ? PathToCurrentGameStatistics() : PathToCurrentProfileStatistics();
                // Same path for both branches.
                if (locally)
                {
                    // Local write.
                    HFramework.PlayerSave.SetSaveLocal(path, statistics);
                }
                else
                {
                    // Non-local write.
                    HFramework.PlayerSave.SetSave(path, statistics);
                }
            }

            /// <summary>
            /// Clear all saves from cached save (memory). To be called on play from stop.
            /// </summary>
            public static void ClearCachedSaves()
            {
                // Clears only the memory cache.
                SaveController.ClearCachedSaves();
            }

            /// <summary>
            /// Initialize game wallet based on info set in remote config. Called when game wallet is first made.
            /// </summary>
            public static void SetupGameWallet()
            {
                // Needs a signed-in user.
                string userId = HFramework.Auth.CurrentUser.UId;
                // Needs a current game config.
                string gameName = Config.GetGameConfig().GameName;
                // Uses the same path as PathToCurrentGameWallet.
                SaveController.SetupGameWallet(SavePathBuilder.BuildWalletSavePath(userId, gameName));
            }

            /// <summary>
            /// Called whenever data is saved to cloud / locally. Returns object of AbstractSavaData type.
            /// </summary>
            public static UnityAction<AbstractSaveData> OnSaveFinished
            {
                get
                {
                    // Handlers live on HFramework.PlayerSave.
                    return HFramework.PlayerSave.OnSaveFinished;
                }
                set
                {
                    // Replaces earlier handlers.
                    HFramework.PlayerSave.OnSaveFinished = value;
                }
            }

            /// <summary>
            /// Returns current game statistics save data object.
            /// </summary>
            public static StatisticsSaveData GetGameStatisticsSaveData()
            {
                // Comes from HInternal, not from the save controller.
                return HInternal.Save.GetCurrGameStatisticsSave();
            }

            /// <summary>
            /// A null game name builds the profile path.
            /// </summary>
            private static string PathToCurrentProfile()
            {
                // Needs a signed-in user.
                return SavePathBuilder.BuildPath(HFramework.Auth.CurrentUser.UId, null);
            }

            /// <summary>
            /// Game-specific path.
            /// </summary>
            private static string PathToCurrentGame()
            {
                // Needs both a user and a game config.
                return SavePathBuilder.BuildPath(HFramework.Auth.CurrentUser.UId, Config.GetGameConfig().GameName);
            }

            /// <summary>
            /// Game wallet path.
            /// </summary>
            private static string PathToCurrentGameWallet()
            {
                // Needs both a user and a game config.
                return SavePathBuilder.BuildWalletSavePath(HFramework.Auth.CurrentUser.UId, Config.GetGameConfig().GameName);
            }

            /// <summary>
            /// Player wallet path, the same across games.
            /// </summary>
            private static string PathToCurrentWallet()
            {
                // Built from the user id only.
                return SavePathBuilder.BuildWalletSavePath(HFramework.Auth.CurrentUser.UId);
            }

            /// <summary>
            /// Get path to current game's PlayerSave.
            /// </summary>
            public static string PathToCurrentGameStatistics()
            {
                // Built from the game name only; no user id is part of this path.
                string game = Config.GetGameConfig().GameName;
                // "GameStatistics" is passed as the first part of the path.
                return SavePathBuilder.BuildStatisticsGamePath("GameStatistics", game);
            }

            /// <summary>
            /// Get path to current profile save.
            /// </summary>
            public static string PathToCurrentProfileStatistics()
            {
                // Has no user or game part.
                return SavePathBuilder.BuildStatisticsProfilePath("ProfileStatistics");
            }
        }
    }
}
