/*
 * Shows a splash while scene index 2 loads additively: Start waits a frame and begins the load,
 * then WaitForLoad plays the Animator's Idle state once loading is done and subscribes to
 * HCommon.Game.OnGameStarted, whose handler unsubscribes and sets the Hide trigger.
 */
using H.Common;
using UnityEngine;
using UnityEngine.SceneManagement;



namespace H.Internal.Windows
{
	[RequireComponent(typeof(Animator))]
	public class StandaloneSplashScene : MonoBehaviour
	{
		System.Collections.IEnumerator Start()
		{
			yield return null;

			AsyncOperation loadingOperation = SceneManager.LoadSceneAsync(2, LoadSceneMode.Additive);

			StartCoroutine(WaitForLoad(loadingOperation));
		}

		/// <summary>
		/// Waits for load.
		/// </summary>
		/// <param name="loadingOperation">Loading operation.</param>
		private System.Collections.IEnumerator WaitForLoad(AsyncOperation loadingOperation)
		{

			yield return new WaitWhile(() => !loadingOperation.isDone);

			Animator animator = GetComponent<Animator>();
			animator.Play("Idle");
			
			yield return null;

			HCommon.Game.OnGameStarted += OnGameStarted;
		}

		void OnGameStarted()
		{
			HCommon.Game.OnGameStarted -= OnGameStarted;

			Animator animator = GetComponent<Animator>();
			animator.SetTrigger("Hide");
		}

		public void OnAnimationEnded()
		{
			Canvas parentCanvas = GetComponentInParent<Canvas>();
			// Destroys the whole parent canvas object, not only this component.
			GameObject.Destroy(parentCanvas.gameObject);
		}
	}
}
