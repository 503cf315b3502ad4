using H.Framework;
using H.Framework.PlayerSave;
using H.Framework.Windows;
using H.Internal.Windows;
using UnityEngine;
using UnityEngine.Events;

namespace H.Common
{
    //Windows API
    public static partial class HCommon
    {
        /// <summary>
        /// Api object to access Window functionality of SDK.
        /// </summary>
        public static class Windows
        {
            /// <summary>
            /// Called when start window closes. Returns null if no window is found / all windows are turned of as default.
            /// </summary>
            public static UnityAction OnWindowsClose
            {
                get
                {
                    // Null when no start window is used.
                    return HFramework.Windows.OnWindowsClose;
                }
                set
                {
                    // Replaces earlier handlers.
                    HFramework.Windows.OnWindowsClose = value;
                }
            }

            /// <summary>
            /// Called when button for VanityItem is clicked.
            /// </summary>
            public static UnityAction<string, string> OnVanityItemButtonClick
            {
                get
                {
                    // Two strings are passed to handlers.
                    return HFramework.Windows.OnVanityItemButtonClick;
                }
                set
                {
                    // Replaces earlier handlers.
                    HFramework.Windows.OnVanityItemButtonClick = value;
                }
            }

            /// <summary>
            /// Open pause window.
            /// </summary>
            public static Window OpenPause()
            {
                // Returns null while the start, continue or result window is open.
                if (HFramework.Windows.GetWindow<WindowStart>() != null
                    || HFramework.Windows.GetWindow<WindowContinue>() != null
                    || HFramework.Windows.GetWindow<WindowResult>() != null)
                    return null;

                // Opens a new pause window only when none exists.
                if (HFramework.Windows.GetWindow<WindowPause>() == null)
                {
                    // false and -1f are passed to OpenPauseWindow.
                    return HFramework.Windows.OpenPauseWindow(false, -1f);
                }

                // An existing pause window is reused.
                WindowPause pauseWindow = HFramework.Windows.GetWindow<WindowPause>();
                // Prepares the existing pause window again before it is returned.
                pauseWindow.PreparePauseWindow();

                // The reused window.
                return pauseWindow;
            }

            /// <summary>
            /// Open customization window.
            /// </summary>
            public static Window OpenCustomization(GameSaveData gameSave)
            {
                // Cast with as, so the result is null if the window is not a WindowCustomization.
                WindowCustomization window = HFramework.Windows.OpenWindow(Framework.Windows.WindowType.Customization, false, -1f) as WindowCustomization;
                // Prepare is given the game save passed in.
                window.Prepare(gameSave);

                return window;
            }

            /// <summary>
            /// Open in game shop window.
            /// </summary>
            public static Window OpenInGameShop()
            {
                // Always returns null.
                return null;
            }

            /// <summary>
            /// Opens setting window.
            /// </summary>
            public static Window OpenSettings()
            {
                // Same flags as customization.
                return HFramework.Windows.OpenWindow(Framework.Windows.WindowType.Settings, false, -1f);
            }

            /// <summary>
            /// Open error window with title & text.
            /// </summary>
            public static Window OpenError(string title, string text, UnityAction cancelAction, UnityAction okAction)
            {
                // The two actions are passed to OpenError.
                return HFramework.Windows.OpenError(title, text, cancelAction, okAction);
            }

            /// <summary>
            /// Open info window with title & text.
            /// </summary>
            public static Window OpenInfo(string title, string text, UnityAction cancelAction, UnityAction okAction)
            {
                // The two actions are passed to OpenInfo.
                return HFramework.Windows.OpenInfo(title, text, cancelAction, okAction);
            }

            /// <summary>
            /// Open start window.
            /// </summary>
            public static Window OpenStart()
            {
                // Any pause window is hidden first.
                if (HFramework.Windows.GetWindow<WindowPause>() != null)
                {
                    // Hidden, not closed.
                    HFramework.Windows.GetWindow<WindowPause>().Hide();
                }

                // An open start window is reused.
                if (HFramework.Windows.GetWindow<WindowStart>() != null)
                    return HFramework.Windows.GetWindow<WindowStart>();

                // Opens only when no result window exists.
                if (HFramework.Windows.GetWindow<WindowResult>() == null)
                    return HFramework.Windows.OpenStart();

                // Null while a result window is shown.
                return null;
            }
        }
    }
}
