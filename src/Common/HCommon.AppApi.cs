/*
 * Forwards the app lifecycle callbacks and the start, end and init calls to one IAppController.
 * The controller is found or created lazily the first time a member goes through the AppController
 * property. That same first access subscribes OnSignInComplete to Game.OnSignIn, so the game
 * controller's sign-in is relayed to OnSignInCompleted. IsInGameScene skips the controller and
 * calls HInternal.App directly.
 */
using H.Common.Utils;
using H.Internal;
using UnityEngine;
using UnityEngine.Events;
using H.Framework;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// App object to call app related functions accordingly.
        /// </summary>
        public static class App
        {
            /// <summary>
            /// Stays null until PrepareAppController runs, so members read it through AppController
            /// rather than directly.
            /// </summary>
            private static IAppController appController;

            /// <summary>
            /// Set once the Game.OnSignIn subscription is made, so later accesses don't add it
            /// again and OnSignInCompleted fires once per sign-in.
            /// </summary>
            private static bool handlersAttached = false;

            /// <summary>
            /// Every member except IsInGameScene and OnSignInCompleted goes through here.
            /// OnSignInCompleted is relayed only after at least one such access.
            /// </summary>
            private static IAppController AppController {
                get {
                    PrepareAppController();
                    return appController;
                }
            }

            /// <summary>
            /// Called when application finishes initializing.
            /// </summary>
            public static UnityAction OnAppInit
            {
                // A "+=" on this property reads the controller's delegate, combines it and writes
                // it back, so subscribers live on the controller instance.
                get
                {
                    return AppController.OnAppInit;
                }
                set
                {
                    AppController.OnAppInit = value;
                }
            }

            /// <summary>
            /// Called when application starts.
            /// </summary>
            public static UnityAction OnAppStart
            {
                get
                {
                    return AppController.OnAppStart;
                }
                set
                {
                    AppController.OnAppStart = value;
                }
            }

            /// <summary>
            /// Called when application ends.
            /// </summary>
            public static UnityAction OnAppEnd
            {
                get
                {
                    return AppController.OnAppEnd;
                }
                set
                {
                    AppController.OnAppEnd = value;
                }
            }

            /// <summary>
            /// Called when Game signIn completes
            /// </summary>
            public static UnityAction OnSignInCompleted;

            /// <summary>
            /// Starts application
            /// </summary>
            public static void AppStart()
            {
                AppController.AppStart();
            }

            /// <summary>
            /// Ends application
            /// </summary>
            public static void AppEnd()
            {
                AppController.AppEnd();
            }

            /// <summary>
            /// Initializes whole application.
            /// </summary>
            public static void InitializeApp()
            {
                AppController.InitApp();
            }

            /// <summary>
            /// Returns true if scene is on Game Scene (GameScene tag)
            /// </summary>
            public static bool IsInGameScene()
            {
                return HInternal.App.IsInGameScene();
            }

            private static void PrepareAppController()
            {
                if (appController == null)
                {
                    // Reuses a controller already present, trying both the mock and the real type.
                    appController = GameObjectHelper.FindController<IAppController, MockAppController, AppController>();
                }

                if (appController == null)
                {
                    // Reached only when the find returned null; builds a new object named
                    // "AppController".
                    appController = GameObjectHelper.AddController<IAppController, MockAppController, AppController>("AppController", true);
                }

                if (!handlersAttached)
                    AttachActionHandlers();
            }

            private static void AttachActionHandlers()
            {
                // The "+=" reads and writes GameController.OnInitComplete, which also creates the
                // game controller if it is missing.
                Game.OnSignIn += OnSignInComplete;
                handlersAttached = true;
            }

            private static void OnSignInComplete()
            {
                // The delegate is null when nothing has subscribed.
                if (OnSignInCompleted != null)
                    OnSignInCompleted();
            }
        }
    }
}
