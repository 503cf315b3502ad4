using UnityEngine;

namespace H.Framework.Scenes
{
    /// <summary>
    /// Holds the scene controller and the one full-screen fade. The fade is static because the
    /// facade reaches it without creating this module, so it exists once a module has woken; it
    /// lives under this module's object and so outlives scene loads with it.
    /// </summary>
    public class ScenesModule : MonoBehaviour
    {
        public static SceneFade SceneFade { get; private set; }

        public SceneController SceneController { get; private set; }

        private void Awake()
        {
            this.SceneController = this.gameObject.AddComponent<SceneController>();
            if (SceneFade == null)
            {
                GameObject fade = new GameObject("SceneFade");
                fade.transform.SetParent(this.transform, false);
                SceneFade = fade.AddComponent<SceneFade>();
            }
        }
    }
}
