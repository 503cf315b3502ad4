/*
 * Handles the Score event for the object that carries this component and a Rigidbody2D. If that
 * body is not moving mainly upward, it is pushed downward, the shot is labelled and a fixed list
 * of events is raised in order. The combo count from ComboPointsController then picks one of three
 * sets of events: no combo, a combo at or above the difficulty's fire threshold, or a smaller
 * combo. The points awarded equal the combo count, or 1 with no combo, followed by the net,
 * applause and cheer sounds. Listeners run in the order the events are raised.
 */
using UnityEngine;
using UnityEngine.Events;
namespace H.Games.Bouncy
{
    public class ScoreController : MonoBehaviour
    {
		/// <summary>
		/// Read from the current difficulty on every access, so a change of difficulty applies to
		/// the next score.
		/// </summary>
		private static int ComboToFire
		{
			get
			{
				return PlayerSaveController.Instance.GetDifficulty.ComboCountToFire;
			}
		}
        private UnityEngine.Events.UnityAction score;
        Rigidbody2D rb2D;
        /// <summary>
        /// Subtracted from the vertical velocity on each counted score.
        /// </summary>
        public float escapeSpeed;
        public bool debugAlwaysCombo;


        private void Awake ()
        {
           score = Score;
        }

      void Start ()
        {
            rb2D = gameObject.GetComponent<Rigidbody2D>();
            ComboPointsController.Instance.TouchStatus ();
        }

    	private void OnEnable ()
    	{
           EventManager.StartListening ("Score", score);
    	}

            private void OnDisable ()
            {
               EventManager.StopListening ("Score", score);
            }

            private void Score ()
            {

             // Example: a velocity of (3, 4) normalises to y 0.8 and is ignored, while (4, -3)
             // gives -0.6 and scores. A zero velocity normalises to zero, which is below 0.3, so
             // it also scores.
             if(rb2D.velocity.normalized.y < 0.3){
                    rb2D.velocity = new Vector2(rb2D.velocity.x, rb2D.velocity.y - escapeSpeed);
                // Runs before ComboStatus is read below. It raises AddCombo through TriggerCombo,
                // or ResetCombo, so the status read afterwards reflects whatever those events'
                // listeners changed.
                TextsBehaviours();				
				TimePulseAnimController.Instance.PulseTimeBar();
                EventManager.TriggerEvent ("ResetHighShot");
                EventManager.TriggerEvent ("BasketMarkersRandom");
                EventManager.TriggerEvent ("BasketHide");
                EventManager.TriggerEvent ("ReverseMovement");
                EventManager.TriggerEvent ("LaunchTimer");
				EventManager.TriggerEvent ("Shake");
				EventManager.TriggerEvent("UiAnimGetPoint");
				EventManager.TriggerEvent("BeachWaveBounce");
				EventManager.TriggerEvent ("ScoreAnim");
				EventManager.TriggerEvent ("BeachScore");
				
				// 0 means no combo, values from 1 to ComboToFire - 1 mean a plain combo, and
				// ComboToFire or more means fire. Example with ComboToFire 5: status 3 takes the
				// last branch, starts the aura and awards 3 points.
				int comboStatus = ComboPointsController.Instance.ComboStatus ();

				if (comboStatus == 0)
				{
					EventManager.TriggerEvent("EmitBascetParticle");
					
					EventManager.TriggerEvent ("ResetFire");
					EventManager.TriggerEvent ("SuperComboStop");
					EventManager.TriggerEvent ("ComboStop");
					EventManager.TriggerEvent ("BeachComboStop");
					EventManager.TriggerEvent ("BeachSuperComboStop");
					EventManager.TriggerEvent ("StadiumCheerPoint");
					EventManager.TriggerEvent ("StadiumLightsSupercomboOff");
					EventManager.TriggerEvent ("StadiumLightsComboOff");
					EventManager.TriggerEvent ("StopAura");
					EventManager.TriggerEvent("StadiumFlashPoint");
					
				}
				else if (comboStatus >= ComboToFire)
				{
					// The fire branch raises SetFire, which darkens the background in BGswitcher,
					// and starts the flame sound.
					EventManager.TriggerEvent ("EmitDestroyBasketParticle");
					EventManager.TriggerEvent ("BasketDamaged");
					EventManager.TriggerEvent ("SuperComboStart");
					EventManager.TriggerEvent ("StadiumCheerSupercombo");
					EventManager.TriggerEvent ("BeachCheerSupercombo");
					EventManager.TriggerEvent ("BeachSuperComboStart");
					EventManager.TriggerEvent ("StopAura");
					EventManager.TriggerEvent ("PlayWave");
					EventManager.TriggerEvent ("SetFire");
					
					SoundsController.Instance.FlameOn ();
					
				}
				else
				{
					// The aura starts only from combo level 2; at level 1 only the particles,
					// cheers and lights run.
					if (comboStatus >= 2)
					{
						EventManager.TriggerEvent ("StartAura");
					}
					
					EventManager.TriggerEvent ("EmitBascetParticle");
					
					EventManager.TriggerEvent ("ComboStart");
					EventManager.TriggerEvent ("BeachComboStart");
					EventManager.TriggerEvent ("StadiumCheerCombo");
					EventManager.TriggerEvent ("BeachCheerCombo");
					EventManager.TriggerEvent ("StadiumLightsComboOn");
					EventManager.TriggerEvent ("StadiumFlashCombo");
				}
					// Example: status 4 awards 4 points, while status 0 awards 1.
					int score = comboStatus > 0 ? comboStatus : 1;
				
				PointsController.Instance.AddPoint (score);
				
				BallPointTextController.Instance.ShowText(gameObject.transform, score);
                EventManager.TriggerEvent ("ResetTouch");
                EventManager.TriggerEvent ("BasketSpawn");

                SoundsController.Instance.PlayScoreNet ();

				// Applause plays at level 1. The cheer plays only when the count equals
				// ComboToFire exactly, not on later fire scores.
				if (comboStatus == 1)
				{
					SoundsController.Instance.PlayApplause ();	
				}
				if (comboStatus == ComboToFire)
				{
                    SoundsController.Instance.PlayCheer ();
                    SoundsController.Instance.PlayApplause ();
				}
            }
        }

        /// <summary>
        /// Picks one shot label by priority: CLEAR SHOT when no flag is set, otherwise board, then
        /// high, then buzzer. For example, touch and high together give HIGH SHOT. With only the
        /// touch flag set, no label is shown; the combo is reset instead, which also lightens the
        /// background and fades the cheer.
        /// </summary>
        void TextsBehaviours()
        {
            bool touchStatus = ComboPointsController.Instance.TouchStatus ();
            bool boardStatus = ComboPointsController.Instance.BoardStatus ();
            bool highStatus = ComboPointsController.Instance.HighStatus();
            bool buzzerStatus = ComboPointsController.Instance.BuzzerStatus();

            if (!touchStatus && !boardStatus && !buzzerStatus && !highStatus)
            {
                TriggerCombo("CLEAR SHOT!");
            }
            else if (boardStatus)
            {
                TriggerCombo("OFF THE BOARD!");
            }
            else if (highStatus)
            {
                TriggerCombo("HIGH SHOT!");
            }
			else if (buzzerStatus)
			{
				TriggerCombo ("BUZZER BEATER!");
			}
            else
            {
                EventManager.TriggerEvent ("ResetCombo");
                SoundsController.Instance.StopCheer ();
            }
        }

        /// <summary>
        /// AddCombo is raised before ComboStatus is read, so the COMBO message shows the count
        /// after AddCombo's listeners have run.
        /// </summary>
        private static void TriggerCombo (string text)
        {
            EventManager.TriggerEvent ("AddCombo");

			ClearShootAnimController.Instance.AnimationText (text);
			int comboStatus = ComboPointsController.Instance.ComboStatus ();
			
			ComboMsgController.Instance.ShowMsg (comboStatus, 0);
        }
    }
}
