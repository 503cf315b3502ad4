/*
 * Plays all game sounds and is reached through the static Instance set in Awake. It picks one of
 * three music clips by background id and plays it through HCommon.Audio at half volume, starting
 * with the saved selection. Each effect method plays one AudioSource, some with a random pitch or
 * a pitch taken from a force. The cheer source can be faded out and restarted at full volume.
 */
using UnityEngine;
using DG.Tweening;
using H.Common;

namespace H.Games.Bouncy
{
    public class SoundsController : MonoBehaviour
    {
        public static SoundsController Instance;

		[SerializeField]
		private AudioClip stadium;
		
		[SerializeField]
		private AudioClip city;
		
		[SerializeField]
		private AudioClip beach;

        /// <summary>
        /// Each effect plays on its own AudioSource, so calling Play again restarts that source's
        /// clip instead of layering a second copy.
        /// </summary>
        [SerializeField]
        private AudioSource cheersClip;
        [SerializeField]
        private AudioSource bounceClip;
		[SerializeField]
		private AudioSource rimBounce;
		[SerializeField]
		private AudioSource boardBounce;
        [SerializeField]
        private AudioSource scoreNet;
        [SerializeField]
        private AudioSource applause;
        [SerializeField]
        private AudioSource timeout;
        [SerializeField]
        private AudioSource addForce;
        [SerializeField]
        private AudioSource flameOn;
		[SerializeField]
		private AudioSource collectStar;
		[SerializeField]
		private AudioSource highscore;
		[SerializeField]
		private AudioSource whistle;

        void Awake ()
        {
            Instance = this;
        }
		void Start()
		{
			string selectedBgId = HCommon.Save.GetGameSave<BasketSaveData>().GetSelectedBgId;
			
			ChangebackgroundMusic(selectedBgId);
		}
		

		/// <summary>
		/// Ids other than stadium, city and beach leave the current music playing.
		/// </summary>
		public void ChangebackgroundMusic(string bg)
		{
		
			if(bg.Equals("stadium"))
			{
				SetBackgroundMusic(stadium);
			}
			else if(bg.Equals("city"))
			{
					SetBackgroundMusic(city);
			}
			else if(bg.Equals("beach"))
			{
				SetBackgroundMusic(beach);
			}
		}
        public void PlayCheer()
        {
            // A fade from StopCheer still running would silence the new cheer.
            cheersClip.DOKill();
            cheersClip.Play();
            // DOKill stops the fade without completing it, so without this line the volume would
            // stay wherever the fade left it.
            cheersClip.volume = 1f;
        }


        public void StopCheer ()
        {
            // A three-second fade to silence; PlayCheer stops it and sets the volume back to 1 when
            // it plays again.
            cheersClip.DOFade(0,3f);
        }

        void SetBackgroundMusic (AudioClip clip)
        {
            // The current track is stopped before the new one starts. PlayMusic's result has its
            // volume set to 0.5.
            HCommon.Audio.StopMusic();
            var music = HCommon.Audio.PlayMusic(clip);
            music.volume = 0.5f;
        }

        public void PlayBounce(float volume)
        {

            // Pitch is random between 1 and 3. The volume is the 0 to 1 share computed by
            // SurfaceController.
            bounceClip.pitch = Random.Range(1f, 3f);
            bounceClip.volume = volume;
            bounceClip.Play();
        }

		public void PlayRimBounce(float force)
		{
			// Example: a force of 0.2 plays at pitch 0.5, while a force of 1.4 plays at 1.4.
			if(force < 0.5f)
			{
				force = 0.5f;
			}
			rimBounce.pitch = force;
			rimBounce.Play();
		}

		public void PlayBoardBounce()
		{
			
			boardBounce.pitch = Random.Range(1f, 3f);
			boardBounce.Play();
		}

        public void PlayScoreNet()
        {
            scoreNet.pitch = Random.Range(1f, 3f);
            scoreNet.Play();
        }

        public void PlayApplause ()
        {
            applause.Play();
        }

        public void TimeOut ()
        {
            timeout.Play();
        }

        public void AddForce ()
        {
            addForce.Play();
        }

        public void FlameOn()
        {
            flameOn.Play();
        }

		public void CollectStar ()
		{
			collectStar.Play();
		}
		public void Highscore ()
		{
			highscore.Play();
		}
		public void Whistle ()
		{
			whistle.Play();
		}
    }
}
