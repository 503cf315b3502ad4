using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace H.Framework.Scenes
{
    /// <summary>
    /// A black image over the whole screen on a canvas of its own. FadeIn covers the screen and
    /// FadeOut uncovers it, on unscaled time so that a paused game still fades; the image never
    /// catches taps. The game fades in before it restarts a scene and nothing else fades out, so a
    /// scene that has loaded is uncovered here.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class SceneFade : MonoBehaviour
    {
        [SerializeField] private float duration = 0.3f;

        private Image image;

        private void Awake()
        {
            image = gameObject.AddComponent<Image>();
            image.color = new Color(0f, 0f, 0f, 0f);
            image.raycastTarget = false;
        }

        private void OnEnable()
        {
            SceneController.OnSceneLoaded += OnSceneLoaded;
        }

        private void OnDisable()
        {
            SceneController.OnSceneLoaded -= OnSceneLoaded;
        }

        private void OnSceneLoaded(string sceneName)
        {
            FadeOut();
        }

        public void FadeIn()
        {
            Fade(1f);
        }

        public void FadeOut()
        {
            Fade(0f);
        }

        private void Fade(float alpha)
        {
            image.DOKill();
            image.DOFade(alpha, duration).SetUpdate(true);
        }
    }
}
