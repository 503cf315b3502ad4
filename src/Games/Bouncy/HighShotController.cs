/*
 * Every frame, compares the object's height with startPosition and raises "HighShot" when it is
 * more than 5 units above it.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
    public class HighShotController : MonoBehaviour
    {
        private float distance;
        private bool touched;

        /// <summary>
        /// Nothing here reassigns this, so height is measured from world y = 0. For example, y =
        /// 5.5 gives a distance of 5.5, which raises HighShot.
        /// </summary>
        private Vector3 startPosition = Vector3.zero;

        private void Update()
        {
            CheckHigh();
        }

        private void CheckHigh()
        {
            distance = gameObject.transform.position.y - startPosition.y;
            touched = ComboPointsController.Instance.TouchStatus();

            // Both events are raised on every frame their condition holds, not once per crossing.
            if (distance > 5)
            {
                EventManager.TriggerEvent("HighShot");
            }

            if (touched)
            {
                EventManager.TriggerEvent("ResetHighShot");
            }
        }
    }
}
