/*
 * Routes the Escape key and drives app start-up and shutdown. On each Escape release, LateUpdate
 * first closes the top window if that window allows it; otherwise it pauses the game and shows a
 * quit prompt. The prompt's two handlers log the answer and, on quit, either leave the game scene
 * or end the app after a short delay. InitApp sets up device data, framework modules and common
 * modules once, then raises OnAppInit. The start, end and init callbacks are plain delegates that
 * callers set or combine through the properties.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using H.Internal;
using H.Common.Analytics;
using H.Framework.Windows;
using H.Framework;
using H.Internal.Windows;

namespace H.Common
{
    /// <summary>
    ///  Main game controller
    /// </summary>

    public class AppController : MonoBehaviour, IAppController
    {
        /// <summary>
        /// Filled with "GAME" inside the game scene and "APP" elsewhere, for example "ARE YOU SURE
        /// TO EXIT THE APP?".
        /// </summary>
        private const string QUIT_PATTERN = "ARE YOU SURE TO EXIT THE {0}?";

        private bool appInitialized = false;
        private UnityAction onAppStart;
        private UnityAction onAppEnd;
        private UnityAction onAppInit;

        public UnityAction OnAppStart { get { return onAppStart; } set { onAppStart = value; } }
        public UnityAction OnAppEnd { get { return onAppEnd; } set { onAppEnd = value; } }
        public UnityAction OnAppInit { get { return onAppInit; } set { onAppInit = value; } }

        private void LateUpdate()
        {
            // Acts on key release only, so one press runs the flow once; LateUpdate runs after
            // every Update of the frame.
            if (!Input.GetKeyUp(KeyCode.Escape))
                return;

            if (TryCloseTopWindow())
                return;

            // Reached only when no window was closed; the game is paused even if a quit prompt is
            // already open, because the prompt check comes after.
            HCommon.Game.PauseGame();
            TryOpenQuitGameWindow();
        }

        private bool TryCloseTopWindow()
        {
            Window topWindow = H.Internal.HInternal.Windows.GetTopWindow();
            if (topWindow == null)
                return false;

            // Windows without a CloseableWindow component, or whose CanCloseWindow returns false,
            // stay open and let Escape fall through to the quit prompt.
            CloseableWindow window = topWindow.GetComponent<CloseableWindow>();
            if (window != null && window.CanCloseWindow())
            {
                topWindow.Hide();
                topWindow.CloseButtonClick();
                return true;
            }
            return false;
        }

        private bool TryOpenQuitGameWindow()
        {
            // Opens the prompt only if no info window is shown, so repeated Escape presses do not
            // stack prompts.
            if (HFramework.Windows.GetWindow<WindowInfo>() == null)
            {
                HCommon.Analytics.LogCustomEvent(new CustomEventData(AnalyticsEventConst.GAME_EXIT_DISPLAYED, AnalyticsConst.VALUE_MENU,
                        AnalyticsConst.VALUE_EXIT, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));

                HCommon.Windows.OpenInfo("QUIT", string.Format(QUIT_PATTERN, (HCommon.App.IsInGameScene() ? "GAME" : "APP")), ExitWindow, QuitGame);

                return true;
            }

            return false;
        }

        private void ExitWindow()
        {
            HCommon.Analytics.LogCustomEvent(new CustomEventData(AnalyticsEventConst.GAME_EXIT_NO, AnalyticsConst.VALUE_MENU,
                    AnalyticsConst.VALUE_EXIT, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
        }

        private void QuitGame()
        {
            if (HCommon.App.IsInGameScene())
            {
                HCommon.Analytics.LogCustomEvent(new CustomEventData(AnalyticsEventConst.GAME_EXIT_YES, AnalyticsConst.VALUE_MENU,
                        AnalyticsConst.VALUE_EXIT, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));

                HCommon.Game.QuitGame();
                return;
            }

            // Outside the game scene the end callbacks run before the event is logged and the
            // delayed quit starts.
            AppEnd();
            HCommon.Analytics.LogCustomEvent(new CustomEventData(AnalyticsEventConst.GAME_EXIT_YES, AnalyticsConst.VALUE_MENU,
                        AnalyticsConst.VALUE_EXIT, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer));
            StartCoroutine(QuitApp());
        }

        private IEnumerator QuitApp()
        {
            // waiting for analytics event to exit game
            yield return new WaitForSeconds(0.5f);
            Application.Quit();
        }

        public void AppEnd()
        {
            Debug.LogFormat("CommonAPI: AppController: AppEND called");
            if (onAppEnd != null)
                onAppEnd();
        }

        public void AppStart()
        {
            Debug.LogFormat("CommonAPI: AppController: AppStart called");
            if (onAppStart != null)
                onAppStart();
        }

        public void InitApp()
        {
            Debug.LogFormat("CommonAPI: AppController: INITApp called");
            // Later calls only log and return; the flag is set only after every step finishes, so
            // if a step throws, the next call starts again from the device data.
            if (appInitialized)
                return;

            InitDeviceHelper();
            InitFrameworkModules();
            InitCommonModules();

            // From here on, each config change resets the time scale to 1, clearing whatever scale
            // was in effect.
            HCommon.Config.OnConfigSet += OnConfigSet;

            appInitialized = true;
            if (onAppInit != null)
                onAppInit();
        }

        private void OnConfigSet(string configName)
        {
            Time.timeScale = 1.0f;
        }

        private void InitDeviceHelper()
        {
            DeviceDataHelper.DeviceID = SystemInfo.deviceUniqueIdentifier;
            DeviceDataHelper.ApplicationIdentifier = Application.identifier;
        }

        private void InitCommonModules()
        {
            HCommon.Game.InitGame();
            HCommon.Audio.InitAudio();
            HCommon.Social.InitSocialController();
        }

        private void InitFrameworkModules()
        {
            HFramework.Economy.Init();
            HFramework.Database.Initialize();
            HCommon.Config.InitConfig();
            HFramework.Auth.InitAuth();
            HFramework.Leaderboards.InitLeaderboards();
            HFramework.PlayerSave.InitSaveModule();
            HFramework.Interstitial.Init();
        }
    }

    /// <summary>
    ///  Behavior component to handle UI buttons sounds
    /// </summary>
    public class DorraniaButtonSoundBehaviour : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerClickHandler
    {
        /// <summary>
        /// Index of the tap-sound set picked on pointer down, or -1 when there are none; the click
        /// plays the up sound of that same set, and PlayTapUp skips -1.
        /// </summary>
        private int lastSoundId = 0;

        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            lastSoundId = HCommon.Audio.PlayTapDown();
        }

        public void OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
        {
            HCommon.Audio.PlayTapUp(lastSoundId);
        }
    }
}
