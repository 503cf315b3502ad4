/*
 * Makes stadium spectators jump in a wave whose size matches the scoring tier. A point, a combo or
 * a supercombo starts a coroutine that triggers "jump" on a leading share of the people array, one
 * person after another.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class StadiumCheerController : MonoBehaviour
    {
        UnityEngine.Events.UnityAction cheerPoint;
        UnityEngine.Events.UnityAction cheerCombo;
        UnityEngine.Events.UnityAction cheerSuperCombo;

        public Animator[] people;

        private void Awake()
        {
            cheerPoint = new UnityEngine.Events.UnityAction(CheerPoint);
            cheerCombo = new UnityEngine.Events.UnityAction(CheerCombo);
            cheerSuperCombo = new UnityEngine.Events.UnityAction(CheerSupercombo);
        }

        void OnEnable()
        {
            EventManager.StartListening(AnimationsEvents.CHEER_POINT, cheerPoint);
            EventManager.StartListening(AnimationsEvents.CHEER_COMBO, cheerCombo);
            EventManager.StartListening(AnimationsEvents.CHEER_SUPERCOMBO, cheerSuperCombo);
        }

        void OnDisable()
        {
            EventManager.StopListening(AnimationsEvents.CHEER_POINT, cheerPoint);
            EventManager.StopListening(AnimationsEvents.CHEER_COMBO, cheerCombo);
            EventManager.StopListening(AnimationsEvents.CHEER_SUPERCOMBO, cheerSuperCombo);
        }

        void CheerPoint()
        {
            // Each event starts its own coroutine, so cheers raised close together run side by
            // side and can make the same people jump twice.
            StartCoroutine(Cheer(0.3f));
        }

        void CheerCombo()
        {
            StartCoroutine(Cheer(0.7f));
        }

        void CheerSupercombo()
        {
            StartCoroutine(Cheer(1.0f));
        }

        IEnumerator Cheer(float _peopleAmount)
        {
            // One random gap between 0 and 0.03 seconds is picked per cheer and used before every
            // jump, including the first.
            var _delay = Random.Range(0.0f, 0.03f);

            // The loop runs while the index is below the array length times the share, so 1.0
            // reaches every entry and smaller shares stop partway.
            for (int _i = 0; _i < people.Length * _peopleAmount; _i++)
            {
                yield return new WaitForSeconds(_delay);
                people[_i].SetTrigger("jump");
            }
        }
    }
}
