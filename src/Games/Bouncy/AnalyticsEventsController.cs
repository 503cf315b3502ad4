/*
 * Keeps one scene object that ties the shared game lifecycle to 2D physics and to the app's pause
 * and quit. It raises Physics2D.velocityThreshold while a game runs and lowers it when the game
 * ends. Pausing or quitting reports a game end to the shared game object, and resuming reports a
 * game start.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class AnalyticsEventsController : MonoBehaviour
    {
        private static AnalyticsEventsController Instance;

        private void Awake()
        {
            // The first instance is kept in the static field, and any later copy destroys its own
            // GameObject at once.
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        void OnGameStarted()
        {
            // Contacts slower than this threshold do not bounce, so during a game more slow
            // contacts come to rest instead of bouncing.
            Physics2D.velocityThreshold = 5.0f;
        }

        void OnGameEnded()
        {
            Physics2D.velocityThreshold = 1.0f;
        }

        void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                H.Common.HCommon.Game.GameEnded();
            }
            else
            {
                H.Common.HCommon.Game.GameStart();
            }
        }


        void OnApplicationQuit()
        {
            H.Common.HCommon.Game.GameEnded();
        }

        void OnEnable()
        {
            H.Common.HCommon.Game.OnGameStarted += OnGameStarted;
            H.Common.HCommon.Game.OnGameEnded += OnGameEnded;
        }

        void OnDisable()
        {
            H.Common.HCommon.Game.OnGameStarted -= OnGameStarted;
            H.Common.HCommon.Game.OnGameEnded -= OnGameEnded;
        }

    } 
}
