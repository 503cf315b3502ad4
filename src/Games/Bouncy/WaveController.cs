/*
 * On each PlayWave event, tints the shock-wave and trail particle systems with the current ball
 * skin's particle colour and restarts the wave object by switching it off and on. The wave starts
 * hidden at Start and is hidden again when this component is disabled.
 */
using UnityEngine.Events;
using H.Common;
using H.Framework.Utils;
using UnityEngine;

namespace H.Games.Bouncy
{
	public class WaveController : MonoBehaviour
	{
		private UnityEngine.Events.UnityAction playWave;
		
		public GameObject wave;
		
		[SerializeField]
		private ParticleSystem shockWave;
		[SerializeField]
		private ParticleSystem traits;

		void Awake ()
		{
			playWave = StartWave;
		}
	
		private void OnEnable ()
		{
			EventManager.StartListening ("PlayWave", playWave);
		}

		private void OnDisable ()
		{
			EventManager.StopListening ("PlayWave", playWave);
			
			StopWave ();
		}

		void Start ()
		{
			wave.SetActive (false);
		}



		void StartWave ()
		{
			var ballColor = BallSkinController.GetInstance().GetCurrentBall().GetParticlesStartColor();
			
			var colorOverLifetime = shockWave.colorOverLifetime;
			colorOverLifetime.color = ballColor;
			
			var main = traits.main;
			main.startColor = ballColor;
			
			// Turning the wave off and then on re-enables it even when it is already showing, so
			// its enable and play-on-awake behaviour runs again.
			wave.SetActive (false);
			wave.SetActive (true);
		}

		void StopWave ()
		{
			wave.SetActive (false);
		}

		void SwitchPos ()
		{
			// Only a wave that is currently shown is restarted; a hidden one stays hidden.
			if (wave.activeSelf)
			{
				StopWave ();
				StartWave ();
			}
		}
	}
}
