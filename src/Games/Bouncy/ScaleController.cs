/*
 * Each time the ScaleGameObjects event fires, draws a random value between -0.025 and 0.025 into
 * the public static scaleMultiplier.
 */
using UnityEngine;

namespace H.Games.Bouncy
{
	public class ScaleController : MonoBehaviour
	{
		private UnityEngine.Events.UnityAction scaleGameObjects;

		/// <summary>
		/// Static, so all ScaleController components share one value and the latest event wins. It
		/// is 0 until the first event.
		/// </summary>
		[HideInInspector]
		public static float scaleMultiplier = 0;
	
        private void Awake ()
        {
           scaleGameObjects = ScaleGameObjects;
        }

    	private void OnEnable ()
    	{
           EventManager.StartListening ("ScaleGameObjects", scaleGameObjects);
    	}

            private void OnDisable ()
            {
               EventManager.StopListening ("ScaleGameObjects", scaleGameObjects);
            }

            private void ScaleGameObjects()
            {
               float min = -0.025f;
               float max =  0.025f;
                // The float overload of Random.Range can return either end, so exactly ±0.025 is
                // possible.
                scaleMultiplier = Random.Range(min, max);
            }
	}
}
