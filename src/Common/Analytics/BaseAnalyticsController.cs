/*
 * Base MonoBehaviour that wires the app's analytics. One frame after Start it subscribes to the
 * game, window, app and custom-event channels, bumps a PlayerPrefs session counter and sends
 * launch events; on destroy it unsubscribes unless the game is quitting. Its handlers build
 * CustomEventData and hand it to HCommon.Analytics.LogCustomEvent, while its own LogCustomEvent,
 * attached to OnLogCustomEvent, stamps each event with SKU, user ID, online state, stored
 * statistics and session count before forwarding it to HFramework.Analytics. Subclasses extend it
 * through the virtual hooks, and isInGameplay, toggled by game start and end, decides which SKU is
 * reported.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using H.Common.Analytics;
using H.Framework;
using H.Framework.PlayerSave;
using H.Internal;
using UnityEngine;

namespace H.Common.Analytics
{
    public class BaseAnalyticsController : MonoBehaviour
    {
        private const string SESSION_COUNT = "sessionCount";

        /// <summary>
        /// Set once InitAnalytics has attached the handlers, and cleared when DestroyAnalytics
        /// removes them.
        /// </summary>
        protected bool eventSubscribed;
        protected bool isInGameplay;

        /// <summary>
        /// Destroys this whole GameObject, not just the component, when more than one object of
        /// type T is found in the scene.
        /// </summary>
        protected void CheckForOtherInstances<T>() where T : MonoBehaviour
        {
            T[] instances = FindObjectsOfType<T>();
            if (instances.Length > 1)
            {
                Destroy(gameObject);
            }
        }

        private void Start()
        {
            StartCoroutine(InitAnalyticsController());
        }

        private void Update()
        {
            CountTouches();
        }

        /// <summary>
        /// Handlers are attached before any launch event is logged. The session counter is saved
        /// before SendLaunchEvent, so the sessions parameter on the launch event already counts
        /// this run: a first install goes from 0 to 1.
        /// </summary>
        protected virtual void InitAnalytics()
        {
            // Subscribing methods here
            HCommon.Analytics.OnLogCustomEvent += LogCustomEvent;

            HCommon.Game.OnGamePaused += OnGamePaused;
            HCommon.Game.OnGameEnded += OnGameEnded;
            HCommon.Game.OnGameStarted += OnGameStarted;
            HCommon.Game.OnGameplayStart += OnGameplayStart;
            HCommon.Game.OnGameplayEnd += OnGameplayEnd;
            HCommon.Game.OnGameRestart += OnGameRestart;
            HCommon.Windows.OnWindowsClose += OnWindowClose;
            HCommon.App.OnAppEnd += OnAppEnd;

            eventSubscribed = true;

            int curSessionCounter = GetSessionCount();
            ++curSessionCounter;

            SaveSessionCount(curSessionCounter);
            SendLaunchEvent(AnalyticsEventConst.LAUNCH, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer);
            OnAppStart();
        }

        protected virtual void DestroyAnalytics()
        {
            // Unsubscribing methods here
            HCommon.Analytics.OnLogCustomEvent -= LogCustomEvent;

            HCommon.Game.OnGamePaused -= OnGamePaused;
            HCommon.Game.OnGameEnded -= OnGameEnded;
            HCommon.Game.OnGameStarted -= OnGameStarted;
            HCommon.Game.OnGameplayStart -= OnGameplayStart;
            HCommon.Game.OnGameplayEnd -= OnGameplayEnd;
            HCommon.Game.OnGameRestart -= OnGameRestart;
            HCommon.Windows.OnWindowsClose -= OnWindowClose;
            HCommon.App.OnAppEnd -= OnAppEnd;

            // Removing NotificationClicked does nothing harmful even when an overridden OnAppStart
            // never added it, because removing an absent delegate does nothing.
            HFramework.Notifications.NotificationClicked -= OnNotificationClicked;

            eventSubscribed = false;
        }
        
        /// <summary>
        /// Drops the event without logging when there is no current user or no game config.
        /// CustomEventData is a struct, so replacing a null dictionary changes only this copy. The
        /// dictionary itself is shared by reference, though, so the base keys also land in the
        /// caller's dictionary.
        /// </summary>
        protected void LogCustomEvent(CustomEventData eventData)
        {
            if (HInternal.Save.CurrentUser == null || HCommon.Config.GetGameConfig() == null) return;

            if (eventData.AdditionalParameters == null)
            {
                eventData.AdditionalParameters = new Dictionary<string, object>();
            }

            AddBaseParameters(ref eventData);
            AddParameters(ref eventData);

            HFramework.Analytics.LogCustomEvent(eventData);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key. Callers must therefore not
        /// already set sku, id, online, hub or sessions, and statistics keys must not collide with
        /// these or with the event's own keys.
        /// </summary>
        protected void AddBaseParameters(ref CustomEventData eventData)
        {
            var gameSku = HCommon.Config.GetAnalyticsConfig().HbiConfig.Sku.ToLower();
            // Outside gameplay the SKU is the HBI config SKU; between OnGameStarted and
            // OnGameEnded it is the game config's name. Both are lowercased.
            gameSku = isInGameplay ? HCommon.Config.GetGameConfig().GameName.ToLower() : gameSku;
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_SKU, gameSku);
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_ID, HInternal.Save.UID);
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_ONLINE, Application.internetReachability != NetworkReachability.NotReachable);

            var isSomeWindowActive = false;
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_HUB_FLAG, isSomeWindowActive);

            var statisticsSaveData = HInternal.Save.GetProfileStatisticsSave();
            // Without statistics save data this returns early, so neither the stored statistics
            // nor the session count are added.
            if (statisticsSaveData == null || statisticsSaveData.eventParams == null) return;

            var parameters = statisticsSaveData.BuildParametersDictionary();
            foreach (var parameter in parameters)
            {
                eventData.AdditionalParameters.Add(parameter.Key, parameter.Value);
            }

            var sessionsCount = GetSessionCount();
            // A missing PlayerPrefs key reads as 0, and any value of 0 or below is reported as 1.
            sessionsCount = sessionsCount <= 0 ? 1 : sessionsCount;
            eventData.AdditionalParameters.Add(AnalyticsConst.PARAM_SESSIONS, sessionsCount);
        }

        protected virtual void AddParameters(ref CustomEventData eventData)
        {
        }

        /// <summary>
        /// An override that skips the base call loses both LAUNCH_OPENED and notification-click
        /// tracking.
        /// </summary>
        protected virtual void OnAppStart()
        {
            SendLaunchEvent(AnalyticsEventConst.LAUNCH_OPENED, AnalyticsTarget.All);

            HFramework.Notifications.NotificationClicked += OnNotificationClicked;
        }

        private void SendLaunchEvent(string eventValue, AnalyticsTarget analyticsTarget)
        {
            var lastNotification = HFramework.Notifications.LastNotification;
            var subValue = string.Empty;
            var eventDictionary = new Dictionary<string, object>();
            eventDictionary.Add(AnalyticsConst.PARAM_VALUE, 1);

            // With a pending notification, st2 becomes "notification" and its ID is sent
            // lowercased; otherwise st2 stays empty.
            if (!string.IsNullOrEmpty(lastNotification))
            {
                subValue = AnalyticsConst.VALUE_NOTIFICATION;
                eventDictionary.Add(AnalyticsConst.PARAM_NOTIFICATION_ID, lastNotification.ToLower());
            }

            var eventData = new CustomEventData(eventValue, AnalyticsConst.VALUE_LAUNCH, subValue, eventDictionary, analyticsTarget);
            HCommon.Analytics.LogCustomEvent(eventData);
        }

        private static void SaveSessionCount(int sessionCount)
        {
            PlayerPrefs.SetInt(SESSION_COUNT, sessionCount);
            // Save writes PlayerPrefs to disk now instead of waiting for a normal quit.
            PlayerPrefs.Save();
        }

        private static int GetSessionCount()
        {
            var sessionCount = 0;
            if (PlayerPrefs.HasKey(SESSION_COUNT))
            {
                sessionCount = PlayerPrefs.GetInt(SESSION_COUNT);
            }

            return sessionCount;
        }

        protected virtual void OnGameStarted()
        {
            isInGameplay = true;
        }

        protected virtual void OnGameRestart()
        {
        }

        /// <summary>
        /// Two flags give four cases. Focus lost and paused sends focus_lost, focus lost and not
        /// paused sends focus_resumed, not lost and paused sends game_paused, and neither sends
        /// game_resumed.
        /// </summary>
        protected virtual void OnGamePaused(PauseState pauseState)
        {
            var dict = new Dictionary<string, object>();

            if (pauseState.isFocusLost)
            {
                if (pauseState.isGamePaused)
                {
                    PushFocusEvent(AnalyticsEventConst.FOCUS_LOST, dict);
                }
                else
                {
                    PushFocusEvent(AnalyticsEventConst.FOCUS_RESUMED, dict);
                }
            }
            else
            {
                if (pauseState.isGamePaused)
                {
                    PushFocusEvent(AnalyticsEventConst.GAME_PAUSED, dict);
                }
                else
                {
                    PushFocusEvent(AnalyticsEventConst.GAME_RESUME, dict);
                }
            }
        }

        protected virtual void OnGameplayStart()
        {
            var gameWallet = HCommon.Save.GetGameWallet();
            if (gameWallet == null) return;

            // Resets the wallet's per-round counter so that GetCurrencySinceGameplayStart in
            // OnGameplayEnd measures only this round. Without a wallet, no game_started event is
            // sent.
            gameWallet.ResetCurrencyOnGameplayStart();

            var dict = new Dictionary<string, object>();
            dict.Add(AnalyticsConst.PARAM_VALUE, 1);

            var eventData = new CustomEventData(AnalyticsEventConst.GAME_STARTED, AnalyticsConst.VALUE_GAMEPLAY, dict,
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer);
            HCommon.Analytics.LogCustomEvent(eventData);
        }

        protected virtual void OnGameplayEnd()
        {
            var gameWallet = HCommon.Save.GetGameWallet();
            // With no wallet, game_finished is skipped too.
            if (gameWallet == null) return;

            var dict = new Dictionary<string, object>();

            dict.Add(AnalyticsConst.PARAM_CHIPS_ADDED, gameWallet.GetCurrencySinceGameplayStart());
            dict.Add(AnalyticsConst.PARAM_VALUE, HCommon.GameplayInterface.GetScore());

            var eventData = new CustomEventData(AnalyticsEventConst.GAME_FINISHED, AnalyticsConst.VALUE_GAMEPLAY, dict,
                AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer);
            HCommon.Analytics.LogCustomEvent(eventData);
        }

        protected virtual void OnGameEnded()
        {
            isInGameplay = false;
        }

        protected virtual void OnWindowClose()
        {
        }

        protected virtual void OnAppEnd()
        {
        }

        /// <summary>
        /// ToLower is called on the notification ID, so a null ID throws NullReferenceException.
        /// </summary>
        private void OnNotificationClicked(string notification)
        {
            var eventDictionary = new Dictionary<string, object>();
            eventDictionary.Add(AnalyticsConst.PARAM_VALUE, 1);
            eventDictionary.Add(AnalyticsConst.PARAM_NOTIFICATION_ID, notification.ToLower());

            var eventData = new CustomEventData(AnalyticsEventConst.RESUME, AnalyticsConst.VALUE_LAUNCH,
                AnalyticsConst.VALUE_NOTIFICATION, eventDictionary, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer);

            HCommon.Analytics.LogCustomEvent(eventData);
        }

        private static Dictionary<string, object> BuildEventParamsScore()
        {
            var dict = new Dictionary<string, object>();
            dict.Add(AnalyticsConst.PARAM_FIRST, AnalyticsConst.VALUE_GAMEPLAY);
            dict.Add(AnalyticsConst.PARAM_VALUE, (int) HCommon.GameplayInterface.GetScore());
            return dict;
        }

        private void PushFocusEvent(string eventFocusName, Dictionary<string, object> dict)
        {
            // The score is cast to int before sending, and the dictionary passed in must not
            // already hold a value key.
            dict.Add(AnalyticsConst.PARAM_VALUE, (int) HCommon.GameplayInterface.GetScore());

            var eventData = new CustomEventData(eventFocusName, AnalyticsConst.VALUE_GAMEPLAY, dict, AnalyticsTarget.HBI | AnalyticsTarget.Firebase | AnalyticsTarget.AppsFlyer);
            HCommon.Analytics.LogCustomEvent(eventData);
        }

        private IEnumerator InitAnalyticsController()
        {
            // Waiting until the end of the first frame lets the Start calls of objects enabled in
            // that frame run before the subscriptions are made.
            yield return new WaitForEndOfFrame();
            InitAnalytics();
        }

        private void CountTouches()
        {
            // Only touch index 0 is checked, and each new touch is saved to local storage
            // immediately.
            if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)
            {
                var saveData = HCommon.Save.GetGameStatisticsSaveData();
                if (saveData == null) return;

                saveData.IncrementEventParam(AnalyticsConst.PARAM_TAPS);

                saveData.SaveLocally();
            }
        }
        
        private void OnDestroy()
        {
            // While the game is quitting, the handlers are left attached rather than removed.
            if (!GameController.IsQuitting)
            {
                DestroyAnalytics();
            }
        }
    }
}
