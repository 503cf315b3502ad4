/*
 * Gives the game one static entry point to its services. Each nested static class keeps a private
 * static reference to one module and reaches it only through a private getter, which finds or
 * creates the module on first use, so callers never build modules themselves. Most getters either
 * pass the cached field to HUtils.GetComponent or, while the field is null, build a new GameObject
 * holding the module plus a DontDestroyOnLoad component. The classes depend on each other: ad
 * calls open and hide the AsyncLoader window, Economy and Leaderboards read
 * Config.CurrentGameConfig and Auth.CurrentUser and go through PlayerSave, and creating the save
 * module hooks it to config-change and sign-out callbacks. Many members expose a module's
 * UnityAction as a get/set property, so plain assignment replaces every handler already attached,
 * while += reads, combines and writes back.
 */
using UnityEngine;
using UnityEngine.Events;
using H.Common;
using H.Framework.Ads;
using H.Common.Ads;
using H.Framework.Analytics;
using H.Framework.Audio;
using H.Framework.Auth;
using H.Common.Utils;
using H.Framework.Config;
using H.Common.Analytics;
using H.Framework.Utils;
using H.Framework.CrossPromo;
using H.Framework.Database;
using H.Framework.Economy;
using H.Framework.Interstitial;
using H.Framework.Leaderboards;
using H.Framework.Notifications;
using H.Framework.PlayerSave;
using H.Framework.Scenes;
using H.Framework.Share;
using H.Framework.Windows;
using H.Internal.Windows;
using System.Collections.Generic;
using System.Linq;
using H.Framework.RetentionBonus;

namespace H.Framework
{
    public static class HFramework
    {

        /// <summary>
        /// ScenesModule here names the type, not the private property inside Scenes, so SceneFade
        /// is a static member. Fading therefore does not go through the Scenes getter and does not
        /// create the scene module GameObject.
        /// </summary>
        public static void FadeIn()
        {
            ScenesModule.SceneFade.FadeIn();
        }

        /// <summary>
        /// Same static path as FadeIn. CloseContinue calls FadeIn before restarting, but nothing in
        /// this class calls FadeOut.
        /// </summary>
        public static void FadeOut()
        {
            ScenesModule.SceneFade.FadeOut();
        }

        /// <summary>
        /// Wraps the ads module so that each ad shown through the internal and currency entry
        /// points is framed by the shared AsyncLoader window. The window opens when the module
        /// accepts the request and closes through the combined callback.
        /// </summary>
        public static class Ads
        {
            /// <summary>
            /// Cached module, filled in by HUtils.GetComponent through the ref parameter the first
            /// time the getter runs.
            /// </summary>
            private static AdsModule adsModule;
            private static AdsModule AdsModule
            {
                get
                {
                    // Runs on every access, not only the first, so the helper sees the current
                    // field value each time and can fill it when it is still null.
                    HUtils.GetComponent(ref adsModule, true, true);
                    return adsModule;
                }
            }

            /// <summary>
            /// Determines whether this instance is playing ad.
            /// </summary>
            /// <returns><c>true</c> if this instance is playing ad; otherwise, <c>false</c>.</returns>
            public static bool IsPlayingAd ()
            {
                return AdsModule.IsPlayingAds;
            }

            /// <summary>
            /// Determines whether this instance is ad ready the specified type.
            /// </summary>
            /// <returns><c>true</c> if this instance is ad ready the specified type; otherwise, <c>false</c>.</returns>
            /// <param name="type">Type.</param>
            public static bool IsAdReady (AdType type)
            {
                return AdsModule.IsAdReady (type);
            }

            /// <summary>
            /// The += builds a new combined delegate local to this call. The caller's own delegate
            /// is unchanged, its handler runs first, and HideAsyncLoader runs second whenever the
            /// module invokes the result. If the caller passes null, the combined delegate is just
            /// HideAsyncLoader.
            /// </summary>
            internal static void ShowContinueVideo(UnityAction<AdsResult, string> resultCallback)
            {
                resultCallback += HideAsyncLoader;

                // The loader window opens only when the module returns true, with no delay and not
                // as a background window. If the module refuses, no window opens here, and whether
                // the callback ever runs is up to the module.
                if (AdsModule.ShowContinueVideo(resultCallback))
                    Windows.OpenWindow(WindowType.AsyncLoader, false, 0f);
            }

            /// <summary>
            /// Unlike the continue and currency calls, this one checks readiness first for the
            /// Restart ad type.
            /// </summary>
            internal static void ShowRestartInterstitialVideo(UnityAction<AdsResult, string> resultCallback)
            {
                resultCallback += HideAsyncLoader;

                // The && short-circuits. When the Restart ad is not ready, the module is never
                // asked, no loader opens, and this method itself never invokes the callback, so
                // the caller hears nothing back.
                if (IsAdReady(AdType.Restart) && AdsModule.ShowRestartInterstitialVideo(resultCallback))
                    Windows.OpenWindow(WindowType.AsyncLoader, false, 0f);
            }

            /// <summary>
            /// Same shape as the restart call, but keyed on AdType.Death and the module's death
            /// interstitial method.
            /// </summary>
            internal static void ShowDeathInterstitialVideo(UnityAction<AdsResult, string> resultCallback)
            {
                resultCallback += HideAsyncLoader;

                // A Death ad that is not ready returns silently: no module call, no loader and no
                // callback from here.
                if (IsAdReady(AdType.Death) && AdsModule.ShowDeathInterstitialVideo(resultCallback))
                    Windows.OpenWindow(WindowType.AsyncLoader, false, 0f);
            }

            /// <summary>
            /// Public counterpart of the internal calls. Readiness is not checked here, so callers
            /// such as Interstitial.CanShowCurrencyAd check it first.
            /// </summary>
            public static void ShowCurrencyAd(UnityAction<AdsResult, string> resultCallback)
            {
                resultCallback += HideAsyncLoader;

                if (AdsModule.ShowCurrencyAd(resultCallback))
                    Windows.OpenWindow(WindowType.AsyncLoader, false, 0f);
            }

            /// <summary>
            /// Ignores both arguments. The signature exists only so the method can be combined into
            /// the UnityAction&lt;AdsResult, string&gt; callbacks above. It hides by window type,
            /// so it closes the AsyncLoader whatever window is on top.
            /// </summary>
            private static void HideAsyncLoader(AdsResult adResult, string adsProvider)
            {
                Windows.HideWindow(WindowType.AsyncLoader);
            }
        }

        /// <summary>
        /// Unlike its sibling classes, Analytics keeps a plain object rather than a scene
        /// component, so no GameObject is created for it.
        /// </summary>
        public static class Analytics
        {
            private static AnalyticsModule analyticsModule;
            /// <summary>
            /// Every access goes through Init, so the module is built and configured before any
            /// logging call reaches it.
            /// </summary>
            private static AnalyticsModule AnalyticsModule
            {
                get
                {
                    Init();
                    return analyticsModule;
                }
            }

            /// <summary>
            /// The null check means repeated calls are harmless. The module is constructed and
            /// SetupConfig runs only once per process, while the field stays null.
            /// </summary>
            public static void Init()
            {
                if (analyticsModule == null)
                {
                    analyticsModule = new AnalyticsModule();
                    SetupConfig();
                }
            }
            /// <summary>
            /// Must run after the module is assigned, because it configures analyticsModule
            /// directly rather than through the property.
            /// </summary>
            private static void SetupConfig()
            {
                // Config.GetConfig returns the first registered AnalyticsConfig. When none is
                // registered, a fresh ScriptableObject instance with default field values is used
                // instead, so Init never receives null.
                AnalyticsConfig config = Config.GetConfig<AnalyticsConfig>();
                if(config == null)
                    config = ScriptableObject.CreateInstance<AnalyticsConfig>();
                analyticsModule.Init(config);
            }


            public static void LogCustomEvent(CustomEventData eventData)
            {
                AnalyticsModule.LogCustomEvent(eventData);
            }

            /// <summary>
            /// The amount is passed as a whole number of cents next to the event data, for example
            /// 199 for a price of 1.99.
            /// </summary>
            public static void LogMonetizeEvent(Dictionary<string, object> eventData, long cents)
            {
                AnalyticsModule.LogMonetizeEvent(eventData, cents);
            }

            /// <summary>
            /// Returns whatever the analytics module reports from GetDorraniaPlayerID. The method
            /// name and the module call differ only in naming.
            /// </summary>
            public static string GetHBIId ()
            {
                return AnalyticsModule.GetDorraniaPlayerID ();
            }
        }
        /// <summary>
        /// Thin pass-through to the audio module, which HUtils.GetComponent locates on each access.
        /// </summary>
        public static class Audio
        {
            private static AudioModule audioModule ;
            /// <summary>
            /// Unlike the Ads getter, this returns HUtils.GetComponent's own return value rather
            /// than re-reading the field afterward.
            /// </summary>
            private static AudioModule AudioModule => HUtils.GetComponent (ref audioModule, true, true);


            /// <summary>
            /// Stores one on/off flag per AudioToggleMode; GetEnabled reads the same flag back from
            /// the module.
            /// </summary>
            public static void SetEnabled (AudioToggleMode toggleMode, bool isEnabled)
            {
                AudioModule.SetModeValue (toggleMode, isEnabled);
            }

            public static bool GetEnabled (AudioToggleMode toggleMode)
            {
                return AudioModule.GetModeValue (toggleMode);
            }

            public static void PlaySFX (AudioClip clip)
            {
                AudioModule.PlaySFX (clip);
            }

            /// <summary>
            /// This overload hands back the AudioSource the module plays on, so the caller can
            /// adjust or stop that one sound. The overload without volume returns nothing.
            /// </summary>
            public static AudioSource PlaySFX (AudioClip clip, float volume)
            {
                return AudioModule.PlaySFX (clip, volume);
            }

            public static AudioSource PlayMusic (AudioClip clip)
            {
                return AudioModule.PlayMusic (clip);
            }

            public static void StopMusic()
            {
                AudioModule.StopMusic();
            }

            /// <summary>
            /// Exposes the module's delegate field directly. Assigning a handler with = drops
            /// anything already attached, such as other listeners, so add listeners with += and
            /// remove them with -=.
            /// </summary>
            public static UnityAction OnEnabledChange
            {
                get
                {
                    return AudioModule.OnChange;
                }
                set
                {
                    AudioModule.OnChange = value;
                }
            }

            public static UnityEngine.Audio.AudioMixerGroup GetSfxMixer()
            {
                return AudioModule.GetSfxMixer();
            }

            public static UnityEngine.Audio.AudioMixerGroup GetMusicMixer()
            {
                return AudioModule.GetMusicMixer();
            }
        }

        /// <summary>
        /// Wraps the sign-in module. Every member first ensures the module exists through InitAuth,
        /// so callbacks can be attached before any sign-in starts.
        /// </summary>
        public static class Auth
        {
            private static AuthModule authModule;
            /// <summary>
            /// Calls InitAuth on each access, which creates the module the first time and does
            /// nothing afterward.
            /// </summary>
            private static AuthModule AuthModule
            {
                get
                {
                    InitAuth();
                    return authModule;
                }
            }

            /// <summary>
            /// Gets or sets the sign in event callback.
            /// </summary>
            /// <value>The sign in handler.</value>
            public static UnityAction SignInHandler
            {
                get
                {
                    return AuthModule.onSignIn;
                }
                set
                {
                    AuthModule.onSignIn = value;
                }
            }
            /// <summary>
            /// The bool passed to this handler comes from the auth module; its meaning is defined
            /// there, not here.
            /// </summary>
            public static UnityAction<bool> SignInFBHandler
            {
                get
                {
                    return AuthModule.onFBSignIn;
                }
                set
                {
                    AuthModule.onFBSignIn = value;
                }
            }
            /// <summary>
            /// The string passed here is handed over by the auth module. PlayerSave exposes
            /// MergeAccountsFromFB(string oldUID), which a handler here can forward to.
            /// </summary>
            public static UnityAction<string> MergeFBAccount
            {
                get
                {
                    return AuthModule.onFBMerge;
                }
                set
                {
                    AuthModule.onFBMerge = value;
                }
            }

            public static UnityAction SignOutHandler
            {
                get
                {
                    return AuthModule.onSignOut;
                }
                set
                {
                    AuthModule.onSignOut = value;
                }
            }

            /// <summary>
            /// Same pattern as MergeFBAccount, for a user who was signed in offline;
            /// PlayerSave.MergeAccountsFromOffline takes the same string shape.
            /// </summary>
            public static UnityAction<string> SignInFromOffline {
                get
                {
                    return AuthModule.onSignInFromOffline;
                }
                set
                {
                    AuthModule.onSignInFromOffline = value;
                }
            }

            public static void SignIn()
            {
                AuthModule.SignIn();
            }

            public static void SignInAnonymously()
            {
                AuthModule.SignInAnon();
            }

            /// <summary>
            /// The analytics event is logged before sign-in starts, so it is recorded even if the
            /// sign-in later fails. It goes through HCommon.Analytics, not this file's Analytics
            /// class.
            /// </summary>
            public static void SignInFacebook()
            {
                // The targets are flags combined with bitwise OR, so one call sends the event to
                // all three services.
                HCommon.Analytics.LogCustomEvent(new CustomEventData("fb_connect_initiated", 
                                                                     AnalyticsConst.VALUE_MENU, 
                                                                     AnalyticsConst.VALUE_OPTIONS, 
                                                                     AnalyticsConst.VALUE_FACEBOOK,
                                                                     AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
                AuthModule.SignInFacebook();
            }

            public static void SignOut()
            {
                AuthModule.SignOut();
            }

            /// <summary>
            /// Unity overloads == for components, so a module whose GameObject was destroyed also
            /// compares equal to null. In that case a new GameObject named FirebaseAuth is built.
            /// DontDestroyOnLoad is added so the module survives scene loads.
            /// </summary>
            public static void InitAuth()
            {
                if (authModule == null)
                {
                    GameObject go = new GameObject("FirebaseAuth");
                    authModule = go.AddComponent<AuthModule>();
                    go.AddComponent<DontDestroyOnLoad>();
                }
            }

            public static void DeleteUser()
            {
                AuthModule.DeleteUser();
            }

            #region Service events callbacks
            private static void HandleAnonAuthError(string errorMessage)
            {
                Debug.LogErrorFormat("Anon Auth Error occured: {0}. Retrying...", errorMessage);
                SignInAnonymously();
            }

            private static void HandleFacebookAuthError(string errorMessage)
            {
                Debug.LogErrorFormat("Facebook Auth Error occured: {0}. Retrying...", errorMessage);
                SignInFacebook();
            }

            #endregion


            /// <summary>
            /// Returns null until a user is signed in. Economy and Leaderboards test this for null
            /// before saving or submitting anything.
            /// </summary>
            public static IUser CurrentUser
            {
                get
                {
                    InitAuth();
                    return AuthModule.CurrentUser;
                }
            }

            public static bool IsFBAuthenticated
            {
                get
                {
                    InitAuth();
                    return AuthModule.IsFBAuthenticated;
                }
            }

            /// <summary>
            /// Read straight from the module after making sure it exists; this class never sets it.
            /// </summary>
            public static bool IsOffline
            {
                get
                {
                    InitAuth();
                    return AuthModule.IsOffline;
                }
            }
        }

        /// <summary>
        /// Pass-through to the config module, which holds the AbstractConfig assets and the current
        /// game's GameConfig. Most other classes here read their settings through it.
        /// </summary>
        public static class Config
        {
            private static ConfigModule configModule;
            private static ConfigModule ConfigModule => HUtils.GetComponent (ref configModule, true, true);

            /// <summary>
            /// Gets the AbstractConfig of T subtype. First config of T type will be returned
        	/// </summary>
        	/// <returns>First AbstractConfig of T subtype</returns>
        	/// <typeparam name="T">subtype of AbstractConfig</typeparam>
        	public static T GetConfig<T>() where T : AbstractConfig
            {
                return ConfigModule.GetConfig<T>();
            }

            /// <summary>
            /// Looks a config up by its ID instead of taking the first one of type T. The ID is
            /// whatever the config module matches against.
            /// </summary>
            public static T GetConfig<T>(string configID) where T : AbstractConfig
            {
                return ConfigModule.GetConfig<T>(configID);
            }

            public static T GetGameConfig<T>(string gameName) where T: GameConfig
            {
                return ConfigModule.GetGameConfig<T>(gameName);
            }

            /// <summary>
            /// Selects the current game by name. The overload below takes the GameConfig itself and
            /// calls SetCurrentGameConfig instead.
            /// </summary>
            public static void SetCurrentGame(string gameName)
            {
                ConfigModule.SetCurrentGame(gameName);
            }

            public static void SetCurrentGame(GameConfig config)
            {
                ConfigModule.SetCurrentGameConfig(config);
            }

            /// <summary>
            /// PlayerSave attaches StopCloudCoroutines here when its module is created, so changing
            /// the current game stops that module's cloud coroutines. Replacing this delegate with
            /// = would detach that hook.
            /// </summary>
            public static UnityAction<string> OnCurrentGameConfigChanged
            {
                get
                {
                    return ConfigModule.OnCurrentGameConfigChanged;
                }
                set
                {
                    ConfigModule.OnCurrentGameConfigChanged = value;
                }
            }

            /// <summary>
            /// The bool is reported by the config module when a fetch completes.
            /// </summary>
            public static UnityAction<bool> OnConfigFetched
            {
                get
                {
                    return ConfigModule.OnConfigFetched;
                }
                set
                {
                    ConfigModule.OnConfigFetched = value;
                }
            }

            /// <summary>
            /// The name is kept exactly as spelled in ConfigModule. The string format is whatever
            /// the module stores.
            /// </summary>
            public static string LastConfigFeatchTime
            {
                get
                {
                    return ConfigModule.LastConfigFeatchTime;
                }
            }

            /// <summary>
            /// Null until a current game is set. Several Economy and Leaderboards members
            /// dereference it without a check, so a current game must be chosen before they run.
            /// </summary>
            public static GameConfig CurrentGameConfig
            {
                get
                {
                    return ConfigModule.CurrentGameConfig;
                }
            }

            /// <summary>
            /// Returns the module's list object as the module hands it out, not a snapshot taken
            /// here.
            /// </summary>
            public static List<AbstractConfig> Configs
            {
                get
                {
                    return ConfigModule.Configs;
                }
            }
        }

        /// <summary>
        /// Wraps the cross-promotion module. The module is created on the first call and kept
        /// across scene loads.
        /// </summary>
        public static class CrossPromo
        {
            private static CrossPromoModule crossPromoModule;
            /// <summary>
            /// Unlike the other classes, the null check sits in the getter and InitCrossPromoModule
            /// itself has no guard. Calling the init directly would build a second module.
            /// </summary>
            private static CrossPromoModule CrossPromoModule
            {
                get
                {
                    // Unity's null comparison also treats a destroyed module as null, which leads
                    // to a fresh GameObject.
                    if (crossPromoModule == null)
                        InitCrossPromoModule();
                    return crossPromoModule;
                }
            }

            private static void InitCrossPromoModule()
            {
                GameObject go = new GameObject("CrossPromoModule");
                crossPromoModule = go.AddComponent<CrossPromoModule>();
                go.AddComponent<DontDestroyOnLoad>();
            }

            public static bool IsCrossPromoConfigured()
            {
                return CrossPromoModule.IsConfigured;
            }

            public static string GetPromotedGameUrl()
            {
                return CrossPromoModule.GetPromoUrl();
            }

            /// <summary>
            /// Lets callers check whether the image is available before calling GetPromotedImage.
            /// Callers can also wait for OnPromotedImageFetched, which passes the Sprite.
            /// </summary>
            public static bool IsPromotedImageFetched()
            {
                return CrossPromoModule.IsImageFetched;
            }

            public static Sprite GetPromotedImage()
            {
                return CrossPromoModule.GetPromoImage();
            }
            public static bool IsSlideInEnabled()
            {
                return CrossPromoModule.IsSlideInEnabled();
            }

            public static bool IsIdleShakeEnabled()
            {
                return CrossPromoModule.IsIdleShakeEnabled();
            }

            public static bool IsRedButton()
            {
                return CrossPromoModule.IsRedButtonEnabled();
            }

            public static bool IsCrossPromoEnabled()
            {
                return CrossPromoModule.IsCrossPromoEnabled();
            }

            /// <summary>
            /// Same replace-versus-combine rule as the other delegate properties: prefer += so
            /// other listeners stay attached.
            /// </summary>
            public static UnityAction<Sprite> OnPromotedImageFetched
            {
                get
                {
                    return CrossPromoModule.OnPromoImageFetched;
                }
                set
                {
                    CrossPromoModule.OnPromoImageFetched = value;
                }
            }

            public static string GetPromotedGameName()
            {
                return CrossPromoModule.GetPromoGame();
            }

            /// <summary>
            /// Calls IsSetup on the module's ResultPromo object; GetResultPromoData returns that
            /// same object.
            /// </summary>
            public static bool IsResultPromoAvailable()
            {
                return CrossPromoModule.ResultPromo.IsSetup();
            }

            public static CrossPromoModule.ResultPromoData GetResultPromoData()
            {
                return CrossPromoModule.ResultPromo;
            }
        }

        /// <summary>
        /// Owns the database module that leaderboards and cloud saves use. Initialize must be
        /// called with a registered DatabaseConfig before the module can connect anywhere.
        /// </summary>
        public static class Database
        {
            private static DatabaseModule databaseModule;
            private static DatabaseModule DatabaseModule
            {
                get
                {
                    InitDatabase();
                    return databaseModule;
                }
            }

            /// <summary>
            /// Reads DatabaseURL from the first registered DatabaseConfig with no null check, so
            /// such a config must exist or this throws NullReferenceException. Accessing
            /// DatabaseModule here also creates the module if needed.
            /// </summary>
            public static void Initialize()
            {
                string url = Config.GetConfig<DatabaseConfig>().DatabaseURL;
                DatabaseModule.Init(url);
            }

            /// <summary>
            /// The connection that leaderboards and cloud saves read and write through.
            /// </summary>
            internal static DatabaseModule Service
            {
                get { return DatabaseModule; }
            }

            /// <summary>
            /// Guarded by a null check, so Initialize and Service share one module.
            /// </summary>
            private static void InitDatabase()
            {
                if (databaseModule == null)
                {
                    GameObject go = new GameObject("DatabaseModule");
                    databaseModule = go.AddComponent<DatabaseModule>();
                    go.AddComponent<DontDestroyOnLoad>();
                }
            }

            
        }

        /// <summary>
        /// Wraps the economy module for the current game's wallet, shops and purchases. On first
        /// use it also wires wallet updates to be saved per user and per game.
        /// </summary>
        public static class Economy
        {
            private static EconomyModule economyModule;

            /// <summary>
            /// Every access runs Init, whose field check makes it cheap after the first call.
            /// </summary>
            private static EconomyModule EconomyModule
            {
                get
                {
                    Init();
                    return economyModule;
                }
            }

#region Setup

            /// <summary>
            /// The economy module's own subscription, GameWalletUpdate, is added through this
            /// property during setup. Assigning with = later would remove that save hook.
            /// </summary>
            public static UnityAction<PlayerGameWalletSave> OnGameWalletUpdate
            {
                get
                {
                    return EconomyModule.OnGameWalletUpdate;
                }
                set
                {
                    EconomyModule.OnGameWalletUpdate = value;
                }
            }

            public static UnityAction OnGameWalletSwitched
            {
                get
                {
                    return EconomyModule.OnGameWalletSwitched;
                }
                set
                {
                    EconomyModule.OnGameWalletSwitched = value;
                }
            }

            /// <summary>
            /// The name matches the economy module's field as spelled.
            /// </summary>
            public static UnityAction OnNotEnaughCurrency
            {
                get
                {
                    return EconomyModule.OnNotEnaughCurrency;
                }
                set
                {
                    EconomyModule.OnNotEnaughCurrency = value;
                }
            }

            public static UnityAction<string> OnVanityItemBought
            {
                get
                {
                    return EconomyModule.OnVanityItemBought;
                }
                set
                {
                    EconomyModule.OnVanityItemBought = value;
                }
            }

            public static UnityAction<long> OnSoftCurrencyUpdate
            {
                get
                {
                    return EconomyModule.OnSoftCurrencyUpdate;
                }
                set
                {
                    EconomyModule.OnSoftCurrencyUpdate = value;
                }
            }
            #endregion

            #region Setup methods

            /// <summary>
            /// Reads Config.CurrentGameConfig without a null check, so a current game must be set.
            /// A game config without an EconomyConfig yields a new empty list instead of null.
            /// </summary>
            public static List<VanityShop> GetVanityShopLists()
            {
                GameEconomyConfig config = Config.CurrentGameConfig.EconomyConfig;
                if (config == null)
                    return new List<VanityShop>();
                return config.VanityShop;
            }

            /// <summary>
            /// Unlike the vanity and soft-currency lists, this one comes from the hub-wide
            /// HubEconomyConfig, not the current game. Each item passes through the module's
            /// SetIAPLocalizedPrice before the config's own list is returned.
            /// </summary>
            public static List<HardCurrencyShopItem> GetHardCurrencyShopItems()
            {
                HubEconomyConfig config = Config.GetConfig<HubEconomyConfig>();
                if (config == null)
                    return new List<HardCurrencyShopItem>();

                foreach (var item in config.HardCurrencyShopItems)
                    EconomyModule.SetIAPLocalizedPrice(item);

                return config.HardCurrencyShopItems;
            }

            /// <summary>
            /// Per-game soft-currency items. It is also called from PrepareEconomyModule during
            /// module setup, so it must not depend on setup having finished beyond economyModule
            /// being assigned.
            /// </summary>
            public static List<SoftCurrencyShopItem> GetSoftCurrencyShopItems()
            {
                GameEconomyConfig config = Config.CurrentGameConfig.EconomyConfig;
                if (config == null)
                    return new List<SoftCurrencyShopItem>();

                // The field name SoftCurrencyShopIntems is kept as declared in GameEconomyConfig.
                foreach (var item in config.SoftCurrencyShopIntems)
                    EconomyModule.SetIAPLocalizedPrice(item);

                return config.SoftCurrencyShopIntems;
            }

            #endregion

            #region External interface

            public static long GetSoftCurrency()
            {
                return EconomyModule.GetSoftCurrency();
            }

            public static List<string> GetItems(string category)
            {
                return EconomyModule.GetItems(category);
            }

            public static List<VanityItemsCategory> GetItems()
            {
                return EconomyModule.GetItems();
            }

            /// <summary>
            /// Stops at the first not-owned, priced item the module says is affordable. With no
            /// current game items, or every priced item owned, it returns false.
            /// </summary>
            public static bool CanBuyAnyItem()
            {
                List<VanityShopItem> vanityShopItems = NotOwnedVanityShopItems();
                foreach (var item in vanityShopItems)
                {
                    if (EconomyModule.CanBuyItem(item))
                        return true;
                }
                return false;
            }

            /// <summary>
            /// For each vanity category, collects the items the player does not own yet, skipping
            /// items priced 0. Ownership comes from HCommon.Save's game wallet, not from
            /// EconomyModule.PlayerGameWallet. Example: a category with A at price 0, B at 50 and C
            /// at 20, with owned IDs [C], yields [B].
            /// </summary>
            public static List<VanityShopItem> NotOwnedVanityShopItems()
            {
                List<VanityShopItem> result = new List<VanityShopItem>();
                List<VanityShop> vanityShop = GetVanityShopLists();
                foreach (var category in vanityShop)
                {

                    List<VanityShopItem> items = category.VanityItemsShopList;
                    // Ownership is read once per category, keyed by the category's ItemsCategory.
                    List<string> ownedItems = HCommon.Save.GetGameWallet().GetVanityItems(category.ItemsCategory);
                    foreach (var item in items)
                    {
                        // Price 0 items are never reported as missing, even when not owned.
                        if (item.Price == 0)
                            continue;
                        else if (ownedItems == null || ownedItems.All(x => x != item.ID))
                            result.Add(item);
                    }
                }
                return result;
            }

            /// <summary>
            /// The category string selects which owned-items list the purchase goes into. Success
            /// is reported by the bool.
            /// </summary>
            public static bool BuyVanityItem(VanityShopItem itemToBuy, string category)
            {
                return EconomyModule.BuyVanityItem(itemToBuy, category);
            }

            public static bool BuySoftCurrency(SoftCurrencyShopItem itemToBuy)
            {
                return EconomyModule.BuyCurrency(itemToBuy);
            }

            /// <summary>
            /// Hands the wallet to the economy module; GetGameWallet returns the module's
            /// PlayerGameWallet afterward.
            /// </summary>
            public static void SetupCurrentGameWallet(PlayerGameWalletSave currentGameWallet)
            {
                EconomyModule.SetupGameWallet(currentGameWallet);
            }

            public static PlayerGameWalletSave GetGameWallet()
            {
                return EconomyModule.PlayerGameWallet;
            }

            #endregion

            #region Module setup
            /// <summary>
            /// Creates the module once, while the field is null. The field is assigned before
            /// PrepareEconomyModule runs, which matters because setup reads EconomyModule again.
            /// </summary>
            internal static void Init()
            {
                if (economyModule == null)
                {
                    GameObject go = new GameObject("EconomyModule");
                    economyModule = go.AddComponent<EconomyModule>();
                    go.AddComponent<DontDestroyOnLoad>();
                    // Setup calls GetSoftCurrencyShopItems and the OnGameWalletUpdate property,
                    // both of which go through the EconomyModule getter and Init. Since
                    // economyModule is already set, those calls return the same module instead of
                    // starting a second creation.
                    PrepareEconomyModule(economyModule);
                }
            }
            /// <summary>
            /// Order matters: the module is initialized before the IAP service is set up.
            /// Soft-currency items are gathered only when a current game config exists; otherwise
            /// SetupIAPService receives null.
            /// </summary>
            private static void PrepareEconomyModule(EconomyModule module)
            {
                module.InitializeModule();
                List<SoftCurrencyShopItem> items = null;
                if (Config.CurrentGameConfig != null)
                    items = GetSoftCurrencyShopItems();
                module.SetupIAPService(items);
                // Added with +=, so handlers attached earlier are kept. It runs once, because
                // PrepareEconomyModule only runs on first creation.
                OnGameWalletUpdate += GameWalletUpdate;
            }
            /// <summary>
            /// Persists the wallet on each update reported by the module. The save path is built
            /// from the signed-in user's UId and the current game's name, so each user has one
            /// wallet per game.
            /// </summary>
            private static void GameWalletUpdate(PlayerGameWalletSave gameWallet)
            {
                // Without a signed-in user there is no path to save under, so the update is
                // dropped rather than saved.
                if (Auth.CurrentUser == null)
                    return;
                string userId = Auth.CurrentUser.UId;
                // Dereferences CurrentGameConfig, so a current game must be set whenever wallet
                // updates fire for a signed-in user.
                string gameConfigName = Config.CurrentGameConfig.GameName;
                string savePath = SavePathBuilder.BuildWalletSavePath(userId, gameConfigName);
                PlayerSave.SetSave(savePath, gameWallet);
            }

            #endregion
        }

        /// <summary>
        /// Owns the interstitial service that decides when restart and currency ads may run.
        /// Internal callers use Init to create it early.
        /// </summary>
        public static class Interstitial
        {
            private static InterstitialService service;
            private static InterstitialService Service
            {
                get
                {
                    InitInterstitial();
                    return service;
                }
            }

            internal static void ShowRestartAdVideo()
            {
                Service.TryShowRestartInterstitial();
            }

            /// <summary>
            /// Init runs only on the newly created service, after the component and
            /// DontDestroyOnLoad are added. Later calls return at the null check.
            /// </summary>
            private static void InitInterstitial()
            {
                if (service != null)
                    return;

                GameObject go = new GameObject("InterstitialService");
                service = go.AddComponent<InterstitialService>();
                go.AddComponent<DontDestroyOnLoad>();
                service.Init();
            }
            internal static void Init()
            {
                InitInterstitial();
            }

            /// <summary>
            /// The &amp;&amp; short-circuits. When the Currency ad is not ready, Service is never
            /// touched, so this call does not create the interstitial service.
            /// </summary>
            public static bool CanShowCurrencyAd()
            {
                return Ads.IsAdReady(AdType.Currency) && Service.CanShowCurrencyAd();
            }

            /// <summary>
            /// The callback's long and int arguments come from the service; this method only passes
            /// it on.
            /// </summary>
            public static void ShowCurrencyAd(System.Action<long, int> onCurrencyAdEnd)
            {
                Service.TryShowCurrencyAd(onCurrencyAdEnd);
            }
        }

        /// <summary>
        /// Submits and queries scores for signed-in users. Most calls default to the current game's
        /// name and the LeaderboardConsts mode, leaderboard and entry limit.
        /// </summary>
        public static class Leaderboards
        {
            private static LeaderboardModule leaderboardModule;
            private static LeaderboardModule LeaderboardModule
            {
                get
                {
                    InitLeaderboards();
                    return leaderboardModule;
                }
            }

            /// <summary>
            /// Replace-versus-combine applies as with the other delegate properties; assigning with
            /// = discards earlier handlers.
            /// </summary>
            public static UnityAction<long> GetBestScoreHandler
            {
                get
                {
                    return LeaderboardModule.GetBestScoreHandler;
                }
                set
                {
                    LeaderboardModule.GetBestScoreHandler = value;
                }
            }
            public static UnityAction<List<ScoreNode>, string> GetLeaderboardHandler
            {
                get
                {
                    return LeaderboardModule.GetLeaderboardHandler;
                }
                set
                {
                    LeaderboardModule.GetLeaderboardHandler = value;
                }
            }

            /// <summary>
            /// Needs Config.CurrentGameConfig to be set, since its GameName is read without a
            /// check.
            /// </summary>
            public static void SetScore(long score)
            {
                string gameName = Config.CurrentGameConfig.GameName;
                SetScore(gameName, score, LeaderboardConsts.DEFAULT_MODE, LeaderboardConsts.DEFAULT_LEADERBOARD);
            }
            /// <summary>
            /// Submits only for a signed-in user whose profile save has both a display name and an
            /// avatar URL. A missing name or avatar drops the score without a log, while a missing
            /// user logs a warning.
            /// </summary>
            public static void SetScore(string gameName, long score, string mode, string leaderboard)
            {
                if (Auth.CurrentUser != null)
                {
                    // A fresh prototype is created on each call and passed to GetSave with the
                    // profile path built from the UId and a null second part.
                    PlayerProfileSave prototype = ScriptableObject.CreateInstance<PlayerProfileSave>();
                    PlayerProfileSave profile = PlayerSave.GetSave(SavePathBuilder.BuildPath(Auth.CurrentUser.UId, null), prototype);
                    string displayName = profile.displayName;
                    string avatarUrl = profile.avatarUrl;
                    if (!string.IsNullOrEmpty(displayName) && !string.IsNullOrEmpty(avatarUrl))
                        LeaderboardModule.SetScore(gameName, score, Auth.CurrentUser.UId, displayName, avatarUrl, mode, leaderboard);
                }
                else
                {
                    Debug.LogWarningFormat("Authorization not completed or failed. Finish authorization to use leaderboards");
                }
            }

            /// <summary>
            /// Unlike SetScore and GetLeaderboard, RemoveScore and GetBestScore do not check for a
            /// signed-in user. They pass the given IDs straight to the module.
            /// </summary>
            public static void RemoveScore(string gameName, string UId, string mode, string leaderboard)
            {
                LeaderboardModule.RemoveScore(gameName, UId, mode, leaderboard);
            }
            public static void GetBestScore(string gameName, string mode, string leaderboard, string uid)
            {
                LeaderboardModule.GetBestScore(gameName, mode, leaderboard, uid);
            } 

            /// <summary>
            /// Every GetLeaderboard overload does nothing, with no warning, when no user is signed
            /// in. The overloads without gameName read Config.CurrentGameConfig.GameName.
            /// </summary>
            public static void GetLeaderboard()
            {
                if (Auth.CurrentUser != null)
                {
                    GetLeaderboard(LeaderboardConsts.DEFAULT_MODE, LeaderboardConsts.DEFAULT_LEADERBOARD, LeaderboardConsts.DEFAULT_ENTRIES_LIMIT);
                }
            }
            public static void GetLeaderboard(string mode, string leaderboard, int entriesLimit)
            {
                if (Auth.CurrentUser != null)
                {
                    LeaderboardModule.GetLeaderboard(Config.CurrentGameConfig.GameName, mode, leaderboard, entriesLimit);
                }
            }
			/// <summary>
			/// The fromScore overloads pass a starting score on to the module along with the entry
			/// limit.
			/// </summary>
			public static void GetLeaderboard(string mode, string leaderboard, long fromScore, int entriesLimit)
			{
                if (Auth.CurrentUser != null)
				{
					LeaderboardModule.GetLeaderboard(Config.CurrentGameConfig.GameName, mode, leaderboard, fromScore, entriesLimit);
				}
			}
            public static void GetLeaderboard(string gameName, string mode, string leaderboard, int entriesLimit)
            {
                if (Auth.CurrentUser != null)
                {
                    LeaderboardModule.GetLeaderboard(gameName, mode, leaderboard, entriesLimit);
                }
            }
			public static void GetLeaderboard(string gameName, string mode, string leaderboard, long fromScore, int entriesLimit)
			{
                if (Auth.CurrentUser != null)
				{
					LeaderboardModule.GetLeaderboard(gameName, mode, leaderboard, fromScore, entriesLimit);
				}
			}

            /// <summary>
            /// Public so callers can create the module before the first query, for example to
            /// attach handlers. It is guarded by a null check.
            /// </summary>
            public static void InitLeaderboards()
            {
                if (leaderboardModule == null)
                {
                    GameObject go = new GameObject("FirebaseLeaderboards");
                    leaderboardModule = go.AddComponent<LeaderboardModule>();
                    go.AddComponent<DontDestroyOnLoad>();
                }
            }
        }

        /// <summary>
        /// Exposes the notifications module's last notification and its click event.
        /// </summary>
        public static class Notifications
        {
            private static NotificationsModule notificationsModule;
            private static NotificationsModule NotificationsModule => HUtils.GetComponent (ref notificationsModule, true, true);

			public static string LastNotification
			{
				get
				{
					return NotificationsModule.LastNotification;
				}
			}

			/// <summary>
			/// Custom event accessors forward += and -= to the module's own event. Unlike the
			/// property-style callbacks in this file, outside code can only add or remove its own
			/// handler and cannot overwrite others.
			/// </summary>
			public static event UnityAction<string> NotificationClicked
			{
				add
				{
					NotificationsModule.NotificationClicked += value;
				}
				remove
				{
					NotificationsModule.NotificationClicked -= value;
				}
			}
        }

        /// <summary>
        /// Routes every save read and write to one save module. On creation, the module is hooked
        /// so that a game change stops its cloud coroutines and a sign-out resets it.
        /// </summary>
        public static class PlayerSave
        {
            private static SaveModule saveModule;
            private static SaveModule SaveModule
            {
                get
                {
                    InitSaveModule();
                    return saveModule;
                }
            }


            /// <summary>
            /// Subscribing goes through Config.OnCurrentGameConfigChanged and Auth.SignOutHandler,
            /// so first creating the save module also creates the config and auth modules. Both
            /// hooks are added once, with +=, keeping existing handlers.
            /// </summary>
            public static void InitSaveModule()
            {
                if (saveModule == null)
                {
                    GameObject go = new GameObject("SaveModule");
                    saveModule = go.AddComponent<SaveModule>();
                    go.AddComponent<DontDestroyOnLoad>();
                    
                    // StopCloudCoroutines takes the game-name string the event passes.
                    // ClearSaveCoroutines calls it with string.Empty.
                    Config.OnCurrentGameConfigChanged += saveModule.StopCloudCoroutines;
                    Auth.SignOutHandler += saveModule.Reset;
                }
            }

            /// <summary>
            /// The Facebook and offline merges both call the same MergeOldAccountWithNew with the
            /// old UID; only the entry points differ.
            /// </summary>
            internal static void MergeAccountsFromFB(string oldUID)
            {
                SaveModule.MergeOldAccountWithNew(oldUID);
            }

            internal static void MergeAccountsFromOffline(string oldUID)
            {
                SaveModule.MergeOldAccountWithNew(oldUID);
            }

            /// <summary>
            /// Get save data from cloud
            /// </summary>
            /// <param name="savePath">Save path.</param>
            /// <param name="prototype">Prototype.</param>
            /// <typeparam name="T">The 1st type parameter.</typeparam>
            public static T GetSave<T>(string savePath, T prototype) where T : AbstractSaveData
            {
                return SaveModule.GetSave(savePath, prototype);
            }

            /// <summary>
            /// Gets the save locally
            /// </summary>
            /// <returns>The save local.</returns>
            /// <param name="savePath">Save path.</param>
            /// <param name="prototype">Prototype.</param>
            /// <typeparam name="T">The 1st type parameter.</typeparam>
            public static T GetSaveLocal<T>(string savePath, T prototype) where T : AbstractSaveData
            {
                return SaveModule.GetSaveLocal(savePath, prototype);
            }

            /// <summary>
            /// Economy's wallet hook and any other callers write through here. Reads go through
            /// GetSave, which takes a prototype of the same type.
            /// </summary>
            public static void SetSave<T>(string savePath, T gameSave) where T : AbstractSaveData
            {
                SaveModule.SetSave(savePath, gameSave);
            }

            public static void SetSaveLocal<T>(string savePath, T gameSave) where T : AbstractSaveData
            {
                SaveModule.SetSaveLocal(savePath, gameSave);
            }

            /// <summary>
            /// Fetch save from cloud. When operation is finished OnSaveFinished is invoked
            /// </summary>
            /// <param name="savePath">Save path.</param>
            /// <param name="prototype">Prototype.</param>
            /// <typeparam name="T">The 1st type parameter.</typeparam>
            public static void FetchSave<T>(string savePath, T prototype) where T : AbstractSaveData
            {
                // The two trailing arguments of the module's FetchSave are passed as null, so
                // completion is reported only through OnSaveFinished.
                SaveModule.FetchSave(savePath, prototype, null, null);
            }

            /// <summary>
            /// Resets the save module and all the save data
            /// </summary>
            public static void ClearSaveModule()
            {
                // The same Reset that runs on sign-out through the hook added in InitSaveModule.
                SaveModule.Reset();
            }

            public static void ClearSaveCoroutines()
            {
                SaveModule.StopCloudCoroutines(string.Empty);
            }

            /// <summary>
            /// Replace-versus-combine applies as with the other delegate properties.
            /// </summary>
            public static UnityAction<AbstractSaveData> OnSaveFinished
            {
                get
                {
                    return SaveModule.OnSaveFinished;
                }
                set
                {
                    SaveModule.OnSaveFinished = value;
                }
            }
        }

        /// <summary>
        /// Wraps the retention-bonus module that hands out timed gifts. The remaining time is
        /// derived here from the current gift's timer and the module's elapsed time.
        /// </summary>
        public static class RetentionBonus
        {
            private static RetentionBonusModule retentionBonusModule;

            /// <summary>
            /// Public with a setter, so outside code can swap in its own module. If it is set to
            /// null, the next get builds a new one through InitRetention.
            /// </summary>
            public static RetentionBonusModule RetentionBonusModule
            {
                get
                {
                    InitRetention();
                    return retentionBonusModule;
                }
                set
                {
                    retentionBonusModule = value;
                }
            }

            public static UnityAction OnNewCountdownStart
            {
                get
                {
                    return RetentionBonusModule.OnNewCountdownStart;
                }
                set
                {
                    RetentionBonusModule.OnNewCountdownStart = value;
                }
            }

            /// <summary>
            /// The name and the module's LastItemRecieved field are kept as spelled.
            /// </summary>
            public static UnityAction OnLastItemRecieved
            {
                get
                {
                    return RetentionBonusModule.LastItemRecieved;
                }
                set
                {
                    RetentionBonusModule.LastItemRecieved = value;
                }
            }

            public static bool IsEnabled => RetentionBonusModule.IsGiftModeEnabled;

            private static void InitRetention()
            {
                if (retentionBonusModule != null)
                    return;

                GameObject go = new GameObject("RetentionBonusModule");
                retentionBonusModule = go.AddComponent<RetentionBonusModule>();
                go.AddComponent<DontDestroyOnLoad>();
            }

            public static RetentionBonusItemBase GetCurrentGift()
            {
                return RetentionBonusModule.GetCurrentGift();
            }

            public static bool IsCurrentItemCash()
            {
                return RetentionBonusModule.IsCurrentItemCash();
            }

            /// <summary>
            /// Returns 0 when there is no current gift; otherwise the gift's itemTimer.
            /// GetCurrentGift is called twice, once for the check and once for the value.
            /// </summary>
            private static int GetCurrentBonusTime()
            {
                return GetCurrentGift() != null? GetCurrentGift().itemTimer : 0;
            }

            /// <summary>
            /// Clamped at 0 so an overdue gift reads as ready, never negative. Example: itemTimer
            /// 300 and 120 passed gives 180; 400 passed gives -100, clamped to 0. With no gift, the
            /// timer is 0 and the result is 0 for any non-negative time passed.
            /// </summary>
            public static int GetTimeLeftToGift()
            {
                return Mathf.Clamp(GetCurrentBonusTime() - GetTimePassed(), 0, int.MaxValue);
            }

            private static int GetTimePassed()
            {
                return RetentionBonusModule.GetTimePassed();
            }

            /// <summary>
            /// The returned RecievedGift type comes from H.Common.RetentionBonus and is named in
            /// full here.
            /// </summary>
            public static H.Common.RetentionBonus.RecievedGift ClaimGift()
            {
                return RetentionBonusModule.ClaimGift();
            }

            /// <summary>
            /// Asks the module whether this vanity item in this category is a retention gift.
            /// </summary>
            public static bool IsRetentionGift(VanityShopItem item, string category)
            {
                return RetentionBonusModule.IsGift(item, category);
            }
        }

        /// <summary>
        /// Loads scenes through the scene module's controller and exposes its load callbacks.
        /// </summary>
        public static class Scenes
        {
            private static ScenesModule scenesModule;

            private static ScenesModule ScenesModule
            {
                get
                {
                    Init();
                    return scenesModule;
                }

            }
            /// <summary>
            /// Creates the module on first use, with DontDestroyOnLoad so it persists across the
            /// scene loads it performs.
            /// </summary>
            private static void Init()
            {
                if (scenesModule == null)
                {
                    GameObject go = new GameObject("SceneModule");
                    scenesModule = go.AddComponent<ScenesModule>();
                    go.AddComponent<DontDestroyOnLoad>();
                }
            }

            /// <summary>
            /// Defaults to LoadSceneMode.Single, which replaces the open scenes; pass Additive to
            /// keep them.
            /// </summary>
            public static void LoadScene(string name, UnityEngine.SceneManagement.LoadSceneMode mode = UnityEngine.SceneManagement.LoadSceneMode.Single)
            {
                ScenesModule.SceneController.Load(name, mode);
            }

            public static bool IsLoading()
            {
                return ScenesModule.SceneController.IsLoading;
            }

            /// <summary>
            /// SceneController is used as a type here, so these callbacks are static members.
            /// Reading or setting them does not create the scene module.
            /// </summary>
            public static UnityAction<string> OnLoadScene
            {
                get
                {
                    return SceneController.OnLoadScene;
                }
                set
                {
                    SceneController.OnLoadScene = value;
                }
            }

            public static UnityAction<string> OnSceneLoaded
            {
                get
                {
                    return SceneController.OnSceneLoaded;
                }
                set
                {
                    SceneController.OnSceneLoaded = value;
                }
            }

            /// <summary>
            /// Reads Unity's active scene directly rather than asking the module. After an additive
            /// load, the active scene is not necessarily the one loaded last.
            /// </summary>
            public static string GetCurrentSceneName()
            {
                return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            }
        }

        /// <summary>
        /// Single pass-through to the share service, located through HUtils.GetComponent.
        /// </summary>
        public static class Share
        {
            private static ShareService shareService;
            private static ShareService ShareService => HUtils.GetComponent(ref shareService, true, true);

            public static void ShareScreenshot(string text)
            {
                ShareService.Share(text);
            }
        }


        /// <summary>
        /// Opens, shows, hides and queries windows, and runs the lost-game flow between the
        /// continue and result windows. WindowPrefabs builds shared windows; WindowService tracks
        /// and shows them.
        /// </summary>
        public static class Windows
        {
            private static WindowService windowManager;
            private static WindowEventsController windowEventsController;
            private static WindowPrefabs windowPrefabs;
            /// <summary>
            /// The three helpers are resolved with different HUtils.GetComponent flags. Only
            /// WindowPrefabs is null-checked by OpenWindow; the other members use their helpers
            /// directly.
            /// </summary>
            private static WindowService WindowManager => HUtils.GetComponent(ref windowManager, true, false);
            private static WindowEventsController WindowEventsController => HUtils.GetComponent(ref windowEventsController, true, true);
            private static WindowPrefabs WindowPrefabs => HUtils.GetComponent(ref windowPrefabs, false, false);

            /// <summary>
            /// Replace-versus-combine applies as with the other delegate properties.
            /// </summary>
            public static UnityAction OnWindowsClose
            {
                get
                {
                    return WindowManager.onWindowsClose;
                }
                set
                {
                    WindowManager.onWindowsClose = value;
                }
            }

            /// <summary>
            /// The two strings are supplied by the window events controller.
            /// </summary>
            public static UnityAction<string, string> OnVanityItemButtonClick
            {
                get
                {
                    return WindowEventsController.onVanityItemButtonClick;
                }
                set
                {
                    WindowEventsController.onVanityItemButtonClick = value;
                }
            }

            /// <summary>
            /// Returns null when WindowPrefabs cannot be resolved. The default delay of -1 is
            /// passed through unchanged to OpenSharedWindow.
            /// </summary>
            public static Window OpenWindow(WindowType type, bool isBackgroundWindow = false, float delay = -1f)
            {
                if (WindowPrefabs != null)
                    return WindowPrefabs.OpenSharedWindow(type, isBackgroundWindow, delay);

                return null;
            }

            /// <summary>
            /// The as cast yields null if the InGamePause window is not a WindowPause.
            /// PreparePauseWindow runs only on a successful cast.
            /// </summary>
            public static Window OpenPauseWindow(bool isBackgroundWindow = false, float delay = -1f)
            {
                WindowPause window = OpenWindow(WindowType.InGamePause, isBackgroundWindow, delay) as WindowPause;
                if (window == null)
                    return null;

                window.PreparePauseWindow();
                return window;
            }

            /// <summary>
            /// The as result is used without a check, so the Error window must resolve to a
            /// WindowInfo. A null from OpenWindow or a different window type throws here.
            /// </summary>
            public static Window OpenError(string title, string text, UnityAction cancelAction, UnityAction okAction)
            {
                WindowInfo window = OpenWindow(WindowType.Error) as WindowInfo;
                window.SetContent(title, text, cancelAction, okAction);

                return window;
            }

            /// <summary>
            /// Same requirement as OpenError, for the Info window type.
            /// </summary>
            public static Window OpenInfo(string title, string text, UnityAction cancelAction, UnityAction okAction)
            {
                WindowInfo window = OpenWindow(WindowType.Info) as WindowInfo;
                window.SetContent(title, text, cancelAction, okAction);

                return window;
            }

            /// <summary>
            /// Negative delays become 0 before showing, so -1 means show immediately. The parameter
            /// order differs from OpenWindow: delay comes before isBackgroundWindow.
            /// </summary>
            public static void ShowWindow(Window window, float delay, bool isBackgroundWindow = false)
            {
                if (delay < 0f)
                    delay = 0f;
                if (window != null)
                    WindowManager.Show(window, delay, true, isBackgroundWindow);
            }

            /// <summary>
            /// A null window falls through to the same parameterless Hide that HideAll calls,
            /// rather than doing nothing.
            /// </summary>
            public static void HideWindow(Window window)
            {
                if (window != null)
                    WindowManager.Hide(window, true);
                else
                    WindowManager.Hide();
            }

            public static void HideWindow(WindowType type)
            {
                WindowManager.Hide(type);
            }

            /// <summary>
            /// Unlike OpenWindow, WindowPrefabs is used without a null check. The new window comes
            /// from GetSharedWindow and is returned so the caller can set it up.
            /// </summary>
            public static Window SwapWindows(Window windowToHide, WindowType windowToShow)
            {
                Window newWindow = WindowPrefabs.GetSharedWindow(windowToShow);
                WindowManager.SwapWindows(windowToHide, newWindow);

                return newWindow;
            }

            public static void HideAll()
            {
                WindowManager.Hide();
            }

            public static void HideAll<T>() where T : Window
            {
                WindowManager.Hide<T>();
            }

            
            /// <summary>
            /// When a game is lost, offers the continue window only if the game allows continuing
            /// and a rewarded ad is ready. Otherwise it ends the game straight away through
            /// CloseContinue.
            /// </summary>
            internal static void OnGameLost()
            {
                if (CanOpenContinue())
                {
                    OpenContinueWindow();
                }
                else
                {
                    CloseContinue();
                }
            }

            private static bool CanOpenContinue()
            {
                return HCommon.Game.CanContinue() && HCommon.Ads.IsAdReady(AdType.Rewarded);
            }

            /// <summary>
            /// Skips opening when a WindowContinue is already known to the window service, so
            /// repeated losses do not stack continue windows.
            /// </summary>
            private static void OpenContinueWindow()
            {
                if (GetWindow<WindowContinue>() != null)
                    return;
                OpenWindow(WindowType.InGameContinue);
            }

            /// <summary>
            /// Same duplicate guard for the result window; CloseContinue relies on it.
            /// </summary>
            internal static void OpenResult()
            {
                if (GetWindow<WindowResult>() == null)
                    OpenWindow(WindowType.InGameResult);
            }

            public static Window GetTopWindow()
            {
                return WindowManager.GetTop();
            }

            public static T GetWindow<T>() where T : Window
            {
                return WindowManager.GetWindow<T>();
            }

            /// <summary>
            /// Calls Hide on the window itself rather than through WindowManager.Hide, and does
            /// nothing when no window of type T is found.
            /// </summary>
            public static void TryHideWindow<T>() where T : Window
            {
                T window = WindowManager.GetWindow<T>();
                if (window != null)
                    window.Hide();
            }

            public static int GetOpenedWindowsCount()
            {
                return WindowManager.WindowsCount;
            }

            public static Window OpenStart()
            {
                return OpenWindow(WindowType.Start);
            }
            /// <summary>
            /// Ends the current game: the games-played count is raised, then the game either
            /// restarts at once or shows the result screen, depending on ResultConfig.
            /// </summary>
            public static void CloseContinue()
            {
                // The Framework. prefix reaches the H.Framework.Windows namespace, because a bare
                // Windows here names this nested class. The config is used without a null check,
                // so a ResultConfig must be registered.
                Framework.Windows.Config.ResultConfig config = Config.GetConfig<Framework.Windows.Config.ResultConfig>();
                // A game ends here once, continued or not; the result screen reads the count.
                HCommon.Save.GetLocalGameSave<GameSaveData>().AddGamesPlayed(true);
                // With SummaryScreenSkip set, the scene fades in and the game restarts without a
                // result screen. Otherwise the continue window is hidden, if present, and the
                // result window opens once.
                if(config.SummaryScreenSkip)
                {
                    FadeIn();
                    HCommon.Game.RestartGame();
                }
                else
                {
                    TryHideWindow<WindowContinue>();
                    OpenResult();
                }
            }
        }
    }
}
