using UnityEngine;

namespace H.Common
{
    public static partial class HCommon
    {
        /// <summary>
        /// Api object to access GameplayInterfaceController. Must call Create once before using any other methods.
        /// </summary>
        public static class GameplayInterface
        {
            /// <summary>
            /// A singleton instance from GetInstance, so every call here acts on the same
            /// controller.
            /// </summary>
            public static IGameplayInterface InterfaceController
            {
                get
                {
                    // GetInstance is called on every access; Create must have run before Show,
                    // Hide or score calls do anything useful.
                    return H.Framework.Utils.Singleton<GameplayInterfaceController>.GetInstance();
                }
            }

            /// <summary>
            /// Create gameplay interface
            /// </summary>
            /// <param name="font">Font which will be used for texts</param>
            public static void Create(Font font = null)
            {
                // A null font is passed through; what it falls back to is the controller's choice.
                InterfaceController.Create(font);
            }

            /// <summary>
            /// Show game plat interface if it exists. Does nothing if it doesn't.
            /// </summary>
            public static void Show()
            {
                // Does nothing when the interface was never created.
                InterfaceController.Show();
            }

            /// <summary>
            /// Hide game plat interface if it exists. Does nothing if it doesn't.
            /// </summary>
            public static void Hide()
            {
                // Same no-op when the interface does not exist.
                InterfaceController.Hide();
            }

            /// <summary>
            /// Update score for gameplay UI.
            /// </summary>
            /// <param name="score">Value which will be displayed on the score-text</param>
            public static void UpdateScore(long score)
            {
                // Sets the displayed value; ShareScreenshot reads it back through GetScore.
                InterfaceController.UpdateScore(score);
            }

            /// <summary>
            /// Get current score for gameplay UI
            /// </summary>
            public static long GetScore()
            {
                // Returns the last value given to UpdateScore.
                return InterfaceController.GetScore();
            }

            /// <summary>
            /// Returns font which was used on interface.
            /// </summary>
            /// <returns>
            /// Font font which is used for initialization of gameplay interface. Returns null if gameplay interface is not found.
            /// </returns>
            public static Font GetGameFont()
            {
                // Null when the interface was not found.
                return InterfaceController.GetGameFont();
            }
        }
    }
}
