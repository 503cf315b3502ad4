/*
 * Gives a quick scale "punch" to the assigned transform whenever the "Shake" event fires. The
 * delegate is created in Awake, and the handler is registered while the component is enabled.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    public class CameraShake : MonoBehaviour
    {
        #region PrivatePrivateVariables
        
        private UnityAction shake;

        #endregion

        #region PublicVariables

        public Transform shakedObject;

        #endregion

        #region UnityMethods
        
        void Awake()
        {
            shake = new UnityAction(Shake);
        }

        void OnEnable()
        {
            EventManager.StartListening("Shake", shake);
        }

        void OnDisable()
        {
            EventManager.StopListening("Shake", shake);
        }
        #endregion

        #region CustomMethods
        void Shake()
        {
            // The DOTween punch pushes the scale out by 0.1 on x and y and oscillates back over
            // 0.3 seconds with 5 vibrations. The scale ends where it started, so repeated shakes
            // do not build up.
            shakedObject.DOPunchScale(new Vector3(0.1f, 0.1f, 0f), 0.3f, 5);
        }
        #endregion
    }
}
