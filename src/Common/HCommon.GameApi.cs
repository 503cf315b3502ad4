using UnityEngine.Events;
using H.Internal;
using H.Framework;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Game object which access Game related Api. Called only after SignIn is complete, which is done in
        /// StartupLoader prefab.
        /// </summary>
        public static class Game
        {
            /// <summary>
            /// Filled on demand by InitGame; no Mock type is used for this controller.
            /// </summary>
            private static IGameController gameController;

            /// <summary>
            /// Each access runs InitGame, so any Game call may create the controller.
            /// </summary>
            private static IGameController GameController {
                get {
                    // Lazy creation means Game works even if no GameController was placed in the
                    // scene.
                    InitGame();
                    return gameController;
                }
                // Setting null forces a new find or create on the next access.
                set {
                    gameController = value;
                }
            }

            /// <summary>
            /// Called when HyperCasual signs in the user (Done on first user install).
            /// </summary>
            public static UnityAction OnSignIn
            {
                get
                {
                    // OnSignIn maps to the controller's OnInitComplete, not to a separate sign-in
                    // event.
                    return GameController.OnInitComplete;
                }
                set
                {
                    // Plain assignment replaces the delegate; App.AttachActionHandlers uses += so
                    // its handler survives only if others also use +=.
                    GameController.OnInitComplete = value;
                }
            }

            /// <summary>
            /// Called when game is started. Happens when player chooses playOption on menu (without ads).
            /// </summary>
            public static UnityAction OnGameStarted
            {
                get
                {
                    // GameStart raises this through the controller.
                    return GameController.OnGameStarted;
                }
                set
                {
                    GameController.OnGameStarted = value;
                }
            }
          

            /// <summary>
            /// Called when game is ended. Happens when player actually exits the game.
            /// </summary>
            public static UnityAction OnGameEnded
            {
                get
                {
                    // Also raised by QuitGame, which calls GameEnded first.
                    return GameController.OnGameEnded;
                }
                set
                {
                    GameController.OnGameEnded = value;
                }
            }

            /// <summary>
            /// Called when player actually starts playing the game. Happens right after start button is clicked.
            /// </summary>
            public static UnityAction OnGameplayStart
            {
                get
                {
                    // Raised through GameplayStart.
                    return GameController.OnGameplayStart;
                }
                set
                {
                    GameController.OnGameplayStart = value;
                }
            }

            /// <summary>
            /// Called when player actually ends playing the game. Happens on pause.
            /// </summary>
            public static UnityAction OnGameplayEnd
            {
                get
                {
                    // Raised through GameplayEnded.
                    return GameController.OnGameplayEnd;
                }
                set
                {
                    GameController.OnGameplayEnd = value;
                }
            }

            /// <summary>
            /// Called when game is paused with the pause state given.
            /// </summary>
            public static UnityAction<PauseState> OnGamePaused
            {
                get
                {
                    // The PauseState value given to handlers comes from the controller.
                    return GameController.OnGamePaused;
                }
                set
                {
                    GameController.OnGamePaused = value;
                }
            }
            
            /// <summary>
            /// Called when player loses the game.
            /// </summary>
            public static UnityAction OnGameplayLost
            {
                get
                {
                    // Raised by the internal GameLost, before the lost window logic.
                    return GameController.OnGameplayLost;
                }
                set
                {
                    GameController.OnGameplayLost = value;
                }
            }

            /// <summary>
            /// Called when player started with restart game after losing.
            /// </summary>
            public static UnityAction OnGameRestart
            {
                get
                {
                    // Raised through RestartGame.
                    return GameController.OnGameRestart;
                }
                set
                {
                    GameController.OnGameRestart = value;
                }
            }

            /// <summary>
            /// Called when player continues game after losing (via ad).
            /// </summary>
            public static UnityAction OnGameContinue
            {
                get
                {
                    // Raised through ContinueGame; check CanContinue first.
                    return GameController.OnGameContinue;
                }
                set
                {
                    GameController.OnGameContinue = value;
                }
            }

            /// <summary>
            /// Called when player buys a new customization item.
            /// </summary>
            public static UnityAction OnCustomizationBought
            {
                get
                {
                    // Raised through CustomizationBought.
                    return GameController.OnCustomizationBought;
                }
                set
                {
                    GameController.OnCustomizationBought = value;
                }
            }

            

            /// <summary>
            /// Start game signal.
            /// </summary>
            public static void GameStart()
            {
                // Only signals the controller; the scene is not changed here.
                GameController.GameStarted();
            }

            /// <summary>
            /// Game ended signal.
            /// </summary>
            public static void GameEnded()
            {
                // Signals the end; the app is not quit here, unlike QuitGame.
                GameController.GameEnded();
            }

            /// <summary>
            /// Game play start signal.
            /// </summary>
            public static void GameplayStart()
            {
                // Marks the start of actual play, separate from GameStart.
                GameController.GameplayStarted();
            }

            /// <summary>
            /// Game play end signal.
            /// </summary>
            public static void GameplayEnded()
            {
                // Pairs with GameplayStart.
                GameController.GameplayEnded();
            }

            /// <summary>
            /// Pause game signal.
            /// </summary>
            public static void PauseGame()
            {
                // Always passes false to the controller's pause call.
                GameController.PauseGame(false);
            }

            /// <summary>
            /// Restart game signal.
            /// </summary>
            public static void RestartGame()
            {
                // Signals the restart to the controller; the scene is not reloaded here.
                GameController.RestartGame();
            }

            /// <summary>
            /// Returns true if game can be continued (via ad).
            /// </summary>
            /// <returns></returns>
            public static bool CanContinue()
            {
                // Ask this before ContinueGame; the decision is made by the controller.
                return GameController.CanContinue();
            }

            /// <summary>
            /// Continue game signal.
            /// </summary>
            public static void ContinueGame()
            {
                // No CanContinue check is made here.
                GameController.ContinueGame();
            }
            
            /// <summary>
            /// Customization bought signal.
            /// </summary>
            public static void CustomizationBought()
            {
                // Only signals the purchase; no currency is touched here.
                GameController.CustomizationBought();
            }

            /// <summary>
            /// Quit game signal.
            /// </summary>
            public static void QuitGame()
            {
                // GameEnded must come first so OnGameEnded listeners run before the app quits.
                GameEnded();
                // Quitting goes through HInternal after the end signal.
                HInternal.Game.QuitGame();
            }

            /// <summary>
            /// Internal; repeated calls are harmless once the field is set.
            /// </summary>
            internal static void InitGame()
            {
                // A controller already in the scene is reused.
                if (gameController == null)
                    gameController = GameObjectHelper.FindController<IGameController, GameController>();
                // Created under the name "GameController" if none was found.
                if (gameController == null)
                    gameController = GameObjectHelper.AddController<IGameController, GameController>("GameController", true);
            }

            /// <summary>
            /// Internal entry for a loss: controller callbacks first, then the window system
            /// reacts.
            /// </summary>
            internal static void GameLost()
            {
                // OnGameplayLost listeners run before any lost window opens.
                GameController.GameplayLost();
                // Order: game state first, then the UI.
                HFramework.Windows.OnGameLost() ;
            }

            /// <summary>
            /// Called when player resumes the game.
            /// </summary>
            public static void ResumeGame()
            {
                GameController.ResumeGame();
            }
        }
    }
}
