/*
 * Counts a score when the ball enters the top trigger and then another trigger within two seconds.
 * The child ScoreTriggers are sorted by collider offset y, highest first, so index 0 is the top
 * zone. If a lower zone's entry is handled before the top zone's pass, it is checked once more at
 * the end of the frame.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class ScoreTriggerController : MonoBehaviour
    {
        float maxTriggerTime = 2f;

        List<ScoreTrigger> triggers;

        void Start()
        {
            // Sorting uses each collider's local offset.y, not its transform position.
            triggers = GetComponentsInChildren<ScoreTrigger>().OrderByDescending(x => x.Collider.offset.y).ToList();
            for (int i = 0; i < triggers.Count; i++)
            {
                var trigger = triggers[i];
                // trigger is declared inside the loop, so each lambda captures its own trigger
                // rather than the last one.
                trigger.OnTriggerEnter += () => OnTrigger(trigger);
                trigger.index = i;
            }
        }

        private void OnTrigger(ScoreTrigger t, bool isDelayed = true)
        {
            if (t.index == 0)
            {
                t.Pass();
            }
            else if (triggers[0].IsTriggered && Time.time - triggers[0].TriggeredTime < maxTriggerTime)
            {
                // Example: the top zone passed at t = 10.0 and a lower entry at t = 11.5 gives 1.5
                // < 2, which scores. An entry at t = 12.5 does not score.
                EventManager.TriggerEvent("Score");
                triggers[0].Reset();
                // Only triggers 0 and 1 are reset, so at least two child triggers are needed.
                triggers[1].Reset();
            }
            else if (isDelayed)
            {
                // Handles a lower zone reported before the top zone in the same step. The retry
                // passes isDelayed false, so it is attempted only once.
                StartCoroutine(PassTriggerTillFrameEnd(t));
            }
        }

        IEnumerator PassTriggerTillFrameEnd(ScoreTrigger t)
        {
            yield return new WaitForEndOfFrame();
            OnTrigger(t, false);
        }
    }
}
