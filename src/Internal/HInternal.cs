using H.Common;
using H.Common.Analytics;
using H.Common.Utils;
using H.Framework;
using H.Framework.Auth;
using H.Framework.Config;
using H.Framework.PlayerSave;
using HUtils = H.Framework.Utils.HUtils;
using H.Framework.Utils;
using H.Framework.Windows;
using H.Internal.App;
using H.Internal.Avatars;
using H.Internal.Save;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Application = UnityEngine.Application;
using Debug = UnityEngine.Debug;
using Time = UnityEngine.Time;
using Window = H.Framework.Windows.Window;

namespace H.Internal
{
    /// <summary>
    /// Static entry point that groups app, avatar, config, game, save, scene and window helpers
    /// under one name, each forwarding to framework or common services.
    /// </summary>
    public static class HInternal
    {
        public static class App
        {
            /// <summary>
            /// Return an application URL according to the current app bundle identifier
            /// </summary>
            /// <returns>Application URL</returns>
            public static string GetCurrentAppURL()
            {
                return GetAppURL(Application.identifier);
            }

            /// <summary>
            /// Return an application URL according to the passed app bundle identifier
            /// </summary>
            /// <param name="bundleIdentifier">Application bundle identifier</param>
            /// <returns>Application URL</returns>
            public static string GetAppURL(string bundleIdentifier)
            {
                return Framework.Utils.StoreURL.GetStoreURL(bundleIdentifier);
            }

            /// <summary>
            /// Always reports true; callers cannot use it to tell a game scene from any other
            /// scene.
            /// </summary>
            public static bool IsInGameScene()
            {
                return true;
            }
        }
        
        public static class Avatars
        {
            private static AvatarsController avatarController = null;
            /// <summary>
            /// Lazily resolves the controller through HUtils.GetComponent and keeps it in the
            /// backing field, so later calls reuse the same instance.
            /// </summary>
            private static AvatarsController AvatarController
            {
                get { return HUtils.GetComponent(ref avatarController); }
            }
            
            /// <summary>
            /// Event invoked when player change current avatar
            /// </summary>
            public static UnityAction<Sprite, bool> OnChangeCurrentAvatar
            {
                // The delegate lives on the controller, so += and -= through this property read
                // the controller's value, combine it and write it back.
                get { return AvatarController.OnChangeCurrentAvatar; }
                set { AvatarController.OnChangeCurrentAvatar = value; }
            }

            /// <summary>
            /// Returns sprite of avatar. If give sprite URL isn't available locally, but it is link it returns
            /// sprite of facebook person avatar
            /// </summary>
            /// <param name="url">Avatar sprite identifier</param>
            /// <param name="isBuildIn">True if sprite is bundled within a build</param>
            /// <returns>Avatar sprite</returns>
            public static Sprite GetSprite(string url, out bool isBuildIn, bool isCurrentPlayer)
            {
                return AvatarController.GetSprite(url, out isBuildIn, isCurrentPlayer);
            }

            /// <summary>
            /// Return local sprite by index
            /// </summary>
            /// <param name="id">Avatar index</param>
            /// <returns>Local avatar sprite</returns>
            public static Sprite GetLocalSprite(int id, bool isCurrentPlayer)
            {
                return AvatarController.GetLocalSprite(id, isCurrentPlayer);
            }

            /// <summary>
            /// Return avatar sprite which is set by default
            /// </summary>
            /// <returns>Default avatar</returns>
            public static Sprite GetDefaultSprite()
            {
                return AvatarController.GetDefaultSprite();
            }

            /// <summary>
            /// Return current player avatar identifier
            /// </summary>
            /// <returns>Current player avatar identifier</returns>
            public static string GetCurrentAvatarUrl()
            {
                // Reads the saved profile each time, so the value reflects the last SaveProfile
                // call rather than a cached copy.
                var profile = HCommon.Save.GetProfile();
                return profile.avatarUrl;
            }

            /// <summary>
            /// Return current player avatar sprite
            /// </summary>
            /// <returns>Current player avatar</returns>
            public static Sprite GetCurrentAvatarSprite(out bool isBuildIn)
            {
                var currentAvatarURL = GetCurrentAvatarUrl();
                return AvatarController.GetSprite(currentAvatarURL, out isBuildIn, true);
            }

            /// <summary>
            /// Set current player avatar
            /// </summary>
            /// <param name="url">Avatar identifier</param>
            /// <param name="forceChange">When it's set to true OnChangeCurrentAvatar event will be fired even if avatar has not changed</param>
            public static void SetCurrentAvatar(string url, bool forceChange = false)
            {
                var userProfile = HCommon.Save.GetProfile();

                // Skips both the save and the event when the identifier is unchanged, unless
                // forceChange is set; callers that reload the same picture pass true to refresh
                // the views.
                if (!forceChange && userProfile.avatarUrl == url)
                {
                    return;
                }

                // The profile is saved before the event fires, so handlers that call
                // GetCurrentAvatarSprite see the new identifier.
                userProfile.ChangeAvatarUrl(url);
                // save immediatelly so GetCurrentAvatarSprite will return up-to-date value
                HCommon.Save.SaveProfile(userProfile);

                bool isBuildIn = false;
                // A numeric identifier that is out of range makes GetSprite pick a random local
                // avatar and call back into this method with that index, so a second save and
                // event can happen inside this call.
                var sprite = AvatarController.GetSprite(url, out isBuildIn, true);

                if (OnChangeCurrentAvatar != null)
                {
                    OnChangeCurrentAvatar.Invoke(sprite, isBuildIn);
                }
            }
            
            /// <summary>
            /// Return number of local avatars
            /// </summary>
            /// <returns>Local avatars count</returns>
            public static int GetAvatarsCount()
            {
                return AvatarController.LocalAvatarCount;
            }

            /// <summary>
            /// Return current player facebook avatar URL
            /// </summary>
            /// <returns>Current player facebook avatar URL</returns>
            public static string GetCurrentFacebookAvatarUrl()
            {
                return AvatarController.GetCurrentFacebookAvatarUrl();
            }
        }

        public static class Config
        {
            public static string GetRandomNickname()
            {
                // Loaded from Resources on every call; with no asset named "NicknamesConfig" the
                // result is an empty string.
                NicknamesConfig nicknamesConfig = Resources.Load<NicknamesConfig>("NicknamesConfig");
                if (nicknamesConfig == null)
                    return string.Empty;

                return nicknamesConfig.GetRandomNickname();
            }

            public static Framework.Config.GameHubConfig GetHubConfig()
            {
                return Framework.HFramework.Config.GetConfig<Framework.Config.GameHubConfig>();
            }
        }
        
        public static class Game
        {
            public static void QuitGame()
            {
                // Resets the time scale first so a paused game does not stay frozen if quitting
                // does not end the process, for example in the editor.
                Time.timeScale = 1f;

                Application.Quit();
            }
        }
        
        public static class Save
        {
            /// <summary>
            /// Return user unique identifier
            /// </summary>
            /// <returns>Current user unique identifier</returns>
            public static string UID
            {
                get
                {
                    // Empty string rather than null when nobody is signed in, so callers can use
                    // it in paths or comparisons without a null check.
                    if (Framework.HFramework.Auth.CurrentUser != null)
                    {
                        return Framework.HFramework.Auth.CurrentUser.UId;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }

            /// <summary>
            /// Return current user of app
            /// </summary>
            public static IUser CurrentUser
            {
                get { return Framework.HFramework.Auth.CurrentUser; }
            }

            /// <summary>
            /// Return settings system save data
            /// </summary>
            /// <returns>Settings system save data</returns>
            public static SystemSettingsSave GetSystemSettings()
            {
                // Unlike the methods below, this does not check for a signed-in user and fails if
                // CurrentUser is null.
                var path = SettingsSavePathBuilder.BuildSystemSettingsPath(Framework.HFramework.Auth.CurrentUser.UId);

                return Framework.HFramework.PlayerSave.GetSaveLocal(path, ScriptableObject.CreateInstance<SystemSettingsSave>());
            }

            /// <summary>
            /// Save settings system data
            /// </summary>
            /// <param name="saveData">Data to save</param>
            public static void SaveSystemSettings(SystemSettingsSave saveData, bool locally = false)
            {
                var path = SettingsSavePathBuilder.BuildSystemSettingsPath(Framework.HFramework.Auth.CurrentUser.UId);

                // locally writes only the local copy; otherwise SetSave is used.
                if (locally)
                {
                    Framework.HFramework.PlayerSave.SetSaveLocal(path, saveData);
                }
                else
                {
                    Framework.HFramework.PlayerSave.SetSave(path, saveData);
                }
            }

            /// <summary>
            /// Fetch game save data
            /// </summary>
            /// <typeparam name="T">Type of data to fetch</typeparam>
            /// <param name="gameName">Game name identificator</param>
            /// <param name="prototype">Save data type</param>
            /// <returns>Save data</returns>
            public static T GetSave<T>(string gameName, T prototype) where T : AbstractSaveData
            {
                // With no signed-in user the caller's prototype comes back unchanged, so the
                // caller always gets a usable object.
                if (Framework.HFramework.Auth.CurrentUser == null)
                {
                    return prototype;
                }

                var path = SavePathBuilder.BuildPath(Framework.HFramework.Auth.CurrentUser.UId, gameName);

                return Framework.HFramework.PlayerSave.GetSave(path, prototype);
            }
            
            /// <summary>
            /// Fetch local game save data
            /// </summary>
            /// <typeparam name="T">Type of data to fetch</typeparam>
            /// <param name="gameName">Game name identificator</param>
            /// <param name="prototype">Save data type</param>
            /// <returns>Save data</returns>
            public static T GetLocalSave<T>(string gameName, T prototype) where T : AbstractSaveData
            {
                if (Framework.HFramework.Auth.CurrentUser == null)
                {
                    return prototype;
                }

                var path = SavePathBuilder.BuildPath(Framework.HFramework.Auth.CurrentUser.UId, gameName);
                return Framework.HFramework.PlayerSave.GetSaveLocal(path, prototype);
            }
            
            /// <summary>
            /// Gets cached profile statistics locally
            /// </summary>
            /// <returns>Statistic save data</returns>
            public static StatisticsSaveData GetProfileStatisticsSave()
            {
                // A fresh ScriptableObject is created on every call as the fallback value; IDType
                // is marked offline so data that was never saved can be told apart.
                var prototype = ScriptableObject.CreateInstance<StatisticsSaveData>();
                prototype.idType = AnalyticsConst.VALUE_OFFLINE_ID;
                var path = HCommon.Save.PathToCurrentProfileStatistics();
                
                return Framework.HFramework.PlayerSave.GetSaveLocal(path, prototype);
            }
            
            /// <summary>
            /// Gets cached current game statistics locally
            /// </summary>
            /// <returns>Statistic save data</returns>
            public static StatisticsSaveData GetCurrGameStatisticsSave()
            {
                var prototype = ScriptableObject.CreateInstance<StatisticsSaveData>();
                prototype.IsGame = true;
                // Without a user or a game config no path can be built, so the default
                // game-flagged prototype is returned.
                if (Framework.HFramework.Auth.CurrentUser == null || HCommon.Config.GetGameConfig() == null)
                {
                    return prototype;
                }

                var path = HCommon.Save.PathToCurrentGameStatistics();
                var data = Framework.HFramework.PlayerSave.GetSaveLocal(path, prototype);

                // IsGame is set again on the loaded data, because the stored copy may not carry
                // the flag.
                data.IsGame = true;
                
                return data;
            }

            public static StatisticsSaveData GetGameStatisticsSave(string gameName)
            {
                var prototype = ScriptableObject.CreateInstance<StatisticsSaveData>();
                prototype.IsGame = true;
                if (Framework.HFramework.Auth.CurrentUser == null)
                {
                    return prototype;
                }

                // The path uses the fixed key "GameStatistics" and the game name, not the user id,
                // even though a signed-in user is required above.
                var path = SavePathBuilder.BuildStatisticsGamePath("GameStatistics", gameName);
                var data = Framework.HFramework.PlayerSave.GetSaveLocal(path, prototype);

                data.IsGame = true;
                
                return data;
            }
        }

        public static class Scenes
        {
            /// <summary>
            /// Event invoked before the scene is loaded with string parameter with scene name
            /// </summary>
            public static UnityAction<string> OnLoadScene
            {
                get { return Framework.HFramework.Scenes.OnLoadScene; }
                set { Framework.HFramework.Scenes.OnLoadScene = value; }
            }

            /// <summary>
            /// Event invoked when the scene is loaded with string parameter with scene name
            /// </summary>
            public static UnityAction<string> OnSceneLoaded
            {
                get { return Framework.HFramework.Scenes.OnSceneLoaded; }
                set { Framework.HFramework.Scenes.OnSceneLoaded = value; }
            }
            
            /// <summary>
            /// Load first game scene
            /// </summary>
            public static void OpenGameScene()
            {
                var gameConfig = HCommon.Config.GetGameConfig();
                
                // GetGameConfig may return null, as the statistics code above checks, and this
                // line would then throw.
                var gameSceneName = gameConfig.StartupSceneName;

                if (!string.IsNullOrEmpty(gameSceneName))
                {
                    Framework.HFramework.Scenes.LoadScene(gameSceneName, LoadSceneMode.Single);
                }
                else
                {
                    Debug.LogError("Game scene name is empty");
                }
            }

            /// <summary>
            /// Return current scene name
            /// </summary>
            /// <returns>Current scene name</returns>
            public static string GetCurrentSceneName()
            {
                return Framework.HFramework.Scenes.GetCurrentSceneName();
            }
        }

        public static class Windows
        {
            /// <summary>
            /// Open game selector window
            /// </summary>
            /// <returns>New window object</returns>
            public static Window OpenGameList()
            {
                return Framework.HFramework.Windows.OpenWindow(WindowType.GameList);
            }
            
            /// <summary>
            /// Open player creation window
            /// </summary>
            /// <returns>New window object</returns>
            public static Window OpenCreatePlayer()
            {
                return Framework.HFramework.Windows.OpenWindow(WindowType.CreatePlayer);
            }

            /// <summary>
            /// Open leader boards window
            /// </summary>
            /// <returns>New window object</returns>
            public static Window OpenLeaderboards()
            {
                return Framework.HFramework.Windows.OpenWindow(WindowType.Leaderboards);
            }

            /// <summary>
            /// Open avatar selector window
            /// </summary>
            public static Window OpenAvatars()
            {
                return Framework.HFramework.Windows.OpenWindow(WindowType.Avatars);
            }

            /// <summary>
            /// Open Facebook login view
            /// </summary>
            /// <returns>Facebook login window</returns>
            public static Window OpenFacebookLogin()
            {
                return Framework.HFramework.Windows.OpenWindow(WindowType.FacebookLogin);
            }

            /// <summary>
            /// Open profile panel
            /// </summary>
            /// <returns>Profile window</returns>
            public static Window OpenProfile()
            {
                // Logs to HBI, Firebase and AppsFlyer before the window opens, so the event is
                // sent even if opening fails.
                HCommon.Analytics.LogCustomEvent(new CustomEventData("profile_opened",
                    AnalyticsConst.VALUE_MENU, AnalyticsConst.VALUE_OPTIONS, AnalyticsConst.VALUE_PROFILE,
                    AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));

                return Framework.HFramework.Windows.OpenWindow(WindowType.Profile);
            }

            public static Window OpenHardCurrencyShop()
            {
                // No window is opened; callers always get null.
                return null;
            }

            /// <summary>
            /// Open 'about' panel
            /// </summary>
            /// <returns>About window</returns>
            public static Window OpenAbout()
            {
                return Framework.HFramework.Windows.OpenWindow(WindowType.About);
            }

            /// <summary>
            /// Hides given window and shows window of type passed as a argument
            /// </summary>
            /// <param name="windowToHide">Window to hide</param>
            /// <param name="windowToShow">Window to show</param>
            public static Window SwapWindows(Window windowToHide, WindowType windowToShow)
            {
                return Framework.HFramework.Windows.SwapWindows(windowToHide, windowToShow);
            }

            /// <summary>
            /// Finds the nearest Window above gameObject; if there is none the call does nothing,
            /// so the listener is silently not added.
            /// </summary>
            public static void AddListenerOnMovingForeground(UnityAction action, GameObject gameObject)
            {
                Window windowParent = GetParentWindow(gameObject);
                if (windowParent != null)
                {
                    // += appends action; adding it twice makes it run twice, and
                    // each Remove takes off one copy.
                    windowParent.OnMovingToForeground += action;
                }
            }

            public static void RemoveListenerOnMovingForeground(UnityAction action, GameObject gameObject)
            {
                Window windowParent = GetParentWindow(gameObject);
                if (windowParent != null)
                {
                    windowParent.OnMovingToForeground -= action;
                }
            }

            public static void AddListenerOnMovingBackground(UnityAction action, GameObject gameObject)
            {
                Window windowParent = GetParentWindow(gameObject);
                if (windowParent != null)
                {
                    windowParent.OnMovingToBackground += action;
                }
            }

            public static void RemoveListenerOnMovingBackground(UnityAction action, GameObject gameObject)
            {
                Window windowParent = GetParentWindow(gameObject);
                if (windowParent != null)
                {
                    windowParent.OnMovingToBackground -= action;
                }
            }

            public static void SendOnVanityItemButtonClickEvent(string category, string itemId)
            {
                if (Framework.HFramework.Windows.OnVanityItemButtonClick != null)
                {
                    Framework.HFramework.Windows.OnVanityItemButtonClick.Invoke(category, itemId);
                }
            }

            /// <summary>
            /// GetComponentInParent also checks gameObject itself and, by default, skips inactive
            /// objects.
            /// </summary>
            private static Window GetParentWindow(GameObject gameObject)
            {
                return gameObject.GetComponentInParent<Window>();
            }
            
            /// <summary>
            /// Finds window on the scene
            /// </summary>
            /// <typeparam name="T">Type of window</typeparam>
            /// <returns>Returns specified window</returns>
            public static Window GetWindow<T>() where T : Window
            {
                return Framework.HFramework.Windows.GetWindow<T>();
            }

            public static int GetWindowsCount()
            {
                return Framework.HFramework.Windows.GetOpenedWindowsCount();
            }
            
            public static Window GetTopWindow()
            {
                return Framework.HFramework.Windows.GetTopWindow();
            }
        }
    }
}
