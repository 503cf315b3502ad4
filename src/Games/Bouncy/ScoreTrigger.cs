/*
 * One zone of the basket. It forwards entries by Tag1 objects to the OnTriggerEnter action and
 * records through Pass and Reset whether, and when, it was passed. ScoreTriggerController assigns
 * index and subscribes to the action.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class ScoreTrigger : MonoBehaviour
    {
        public int index;

        /// <summary>
        /// Starts as an empty lambda, so Invoke has a target before anything subscribes.
        /// </summary>
        public UnityAction OnTriggerEnter = new UnityAction(() => { });

        public Collider2D Collider { get; set; }
        public bool IsTriggered { get; set; }
        public float TriggeredTime { get; set; }

        private void Awake()
        {
            Collider = GetComponent<Collider2D>();
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Tag1"))
            {
                OnTriggerEnter.Invoke();
            }
        }

        public void Pass()
        {
            IsTriggered = true;
            TriggeredTime = Time.time;
        }

        /// <summary>
        /// Clears the pass, so the zone must be passed again before a later entry counts.
        /// </summary>
        public void Reset()
        {
            IsTriggered = false;
            TriggeredTime = 0f;
        }
    }
}
