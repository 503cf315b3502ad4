using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using H.Common;
using H.Common.Analytics;
using H.Common.Utils;
using H.Framework.Ads;
using H.Framework.Analytics;
using H.Framework.Audio;
using H.Framework.Config;
using H.Framework.Utils;
using H.Framework.Windows;
using H.Internal.Avatars;
using H.Internal.Hub;
using H.Internal.Windows;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// Plays the engine's part: builds the scenes, loads the startup one and runs frames, fed by
    /// typed lines that stand in for the touch screen and the keys.
    /// </summary>
    public static class Game
    {
        /// <summary>The audio mixer's SFX group, which the scenes' sound effects are routed to.</summary>
        internal static readonly AudioMixerGroup Sfx = new AudioMixerGroup("SFX", new AudioMixer());

        public static void Main()
        {
            Boot();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && Run(line))
            {
            }
        }

        /// <summary>
        /// Loads the splash scene, which loads the startup scene beneath it, and runs frames until
        /// the app has initialised and the Start window is open.
        /// </summary>
        public static void Boot()
        {
            SceneManager.AddScene(0, "Splash", Splash);
            SceneManager.AddScene(1, "Bouncy", Bouncy.Build);
            SceneManager.AddScene(2, "Hub", Hub);
            SceneManager.LoadScene(0);
            for (int frame = 0; frame < 600 && UnityEngine.Object.FindObjectOfType<WindowStart>() == null; frame++)
            {
                Engine.Frame();
            }

            Engine.Wait(0.5f);
        }

        /// <summary>
        /// One typed line: tap NAME [N], key escape, type NAME [TEXT], swipe DX, hit A B, leave or
        /// return (the app goes to the background or comes back), wait SECONDS, show, quit. The
        /// input goes in over the next frames; false when the run ends.
        /// </summary>
        public static bool Run(string line)
        {
            string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string command = words.Length > 0 ? words[0] : string.Empty;
            bool done = true;
            if (command == "tap" && words.Length > 1)
            {
                done = Tap(words[1], words.Length > 2 ? int.Parse(words[2], CultureInfo.InvariantCulture) : 0);
            }
            else if (command == "key" && words.Length > 1 && words[1] == "escape")
            {
                Engine.Key(KeyCode.Escape);
            }
            else if (command == "type" && words.Length > 1)
            {
                done = Engine.Type(words[1], words.Length > 2 ? words[2] : string.Empty);
            }
            else if (command == "swipe" && words.Length > 1)
            {
                Engine.Swipe(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (command == "hit" && words.Length > 2)
            {
                done = Engine.Hit(words[1], words[2]);
            }
            else if (command == "leave" || command == "return")
            {
                Engine.Pause(command == "leave");
            }
            else if (command == "wait" && words.Length > 1)
            {
                Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                return !Engine.QuitRequested;
            }
            else if (command == "show")
            {
                Console.Write(Show());
                return true;
            }
            else if (command == "quit")
            {
                return false;
            }
            else
            {
                Console.WriteLine("commands: tap NAME [N], key escape, type NAME [TEXT], swipe DX, hit A B, leave, return, wait SECONDS, show, quit");
                return true;
            }

            if (!done)
            {
                Console.WriteLine("nothing active to take '" + line.Trim() + "'");
            }

            Engine.Wait(0.1f);
            return !Engine.QuitRequested;
        }

        /// <summary>
        /// The open windows, then the texts, buttons and toggles on screen, the sounds heard, the
        /// effects going and where the bodies are.
        /// </summary>
        public static string Show()
        {
            StringBuilder screen = new StringBuilder("windows:");
            GameObject[] shown = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
            foreach (Window window in shown.Select(o => o.GetComponent<Window>()).Where(w => w != null))
            {
                screen.Append(' ').Append(window.WindowType);
            }

            foreach (Text text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null && !string.IsNullOrEmpty(t.text)))
            {
                screen.Append('\n').Append(text.name).Append(": ").Append(text.text);
            }

            screen.Append("\nbuttons:");
            foreach (Selectable control in shown.Select(o => o.GetComponent<Selectable>()).Where(s => s is Button || s is Toggle))
            {
                Image icon = control.GetComponentsInChildren<Image>().FirstOrDefault(i => i.sprite != null);
                Toggle toggle = control as Toggle;
                screen.Append(' ').Append(control.name.Replace("(Clone)", string.Empty)).Append(icon == null ? string.Empty : "[" + icon.sprite.name + "]")
                    .Append(toggle == null ? string.Empty : toggle.isOn ? "(on)" : "(off)");
            }

            screen.Append("\nsounds:");
            foreach (AudioSource source in shown.SelectMany(o => o.GetComponents<AudioSource>()).Where(s => s.heard))
            {
                screen.Append(' ').Append(source.clip.name);
            }

            screen.Append("\neffects:");
            foreach (string effect in shown.SelectMany(Effects).Distinct())
            {
                screen.Append(' ').Append(effect);
            }

            screen.Append("\nbodies:");
            foreach (Rigidbody2D body in shown.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                screen.Append(' ').Append(body.name).Append((Vector2)body.transform.position);
            }

            return screen.Append('\n').ToString();
        }

        /// <summary>
        /// What the object shows besides text: particles set going, the last animation triggered,
        /// a tween on its transform.
        /// </summary>
        private static IEnumerable<string> Effects(GameObject o)
        {
            string name = o.name.Replace("(Clone)", string.Empty);
            ParticleSystem particles = o.GetComponent<ParticleSystem>();
            Animator animator = o.GetComponent<Animator>();
            if (particles != null && particles.playCount > 0 && particles.isPlaying)
            {
                yield return name + "(particles)";
            }

            if (animator != null && animator.lastTrigger != null)
            {
                yield return name + "(" + animator.lastTrigger + ")";
            }

            if (DG.Tweening.Core.TweenManager.IsTweening(o.transform))
            {
                yield return name + "(tween)";
            }
        }

        /// <summary>
        /// Taps the object of that name; with N, the Nth of those on screen, as copies of one
        /// prefab share their name.
        /// </summary>
        private static bool Tap(string name, int index)
        {
            GameObject[] named = Engine.Objects.Where(o => o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)")).ToArray();
            if (index < 1 || index > named.Length)
            {
                return index == 0 && Engine.Tap(name);
            }

            GameObject target = named[index - 1];
            string kept = target.name;
            target.name = kept + "#";
            bool done = Engine.Tap(target.name);
            target.name = kept;
            return done;
        }

        /// <summary>
        /// The standalone game's first scene: the splash, kept over the loads until the game starts;
        /// its animator's Hide clip ends by removing it.
        /// </summary>
        private static void Splash()
        {
            GameObject splash = Make.Obj("Splash", Make.Obj("SplashCanvas", null, typeof(Canvas), typeof(DontDestroyOnLoad)).transform, typeof(Animator), typeof(StandaloneSplashScene));
            splash.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("Show").AddState("Idle", 0f, null).AddState("Hide", 0.5f, null, "OnAnimationEnded")
                .AddTransition(null, "Hide", "Hide");
        }

        /// <summary>
        /// The startup scene: the framework's objects, kept across loads, with the configs and the
        /// windows; the loader of the game's scene; the hub.
        /// </summary>
        private static void Hub()
        {
            GameObject framework = Make.Obj("Framework", null, typeof(FrameworkInit), typeof(AdsModule), typeof(BaseAnalyticsController), typeof(TenjinInitializer), typeof(CachedSpritesController));
            Make.Set(framework.AddComponent<AudioModule>(), "sfxMixer", Sfx, "musicMixer", new AudioMixerGroup("Music", Sfx.audioMixer));
            Make.Set(framework.AddComponent<AudioController>(), "sfxClips", Enum.GetValues<SFXType>().Select(type => Sound(type.ToString(), type)).ToList(),
                "tapSounds", new List<AudioController.TapSounds> { new AudioController.TapSounds { downSound = Sound("TapDown", SFXType.Tap), upSound = Sound("TapUp", SFXType.Tap) } });
            Make.Set(framework.AddComponent<ConfigModule>(), "configsListData", Resources.Load<ConfigsListData>("Configs/ConfigsList"));
            WindowsListData windows = Make.Set(ScriptableObject.CreateInstance<WindowsListData>(), "entries", Windows.Prefabs());
            Make.Set(framework.AddComponent<WindowPrefabs>(), "windowsListData", windows);
            List<Sprite> avatars = Enumerable.Range(0, 8).Select(id => Make.Sprite("Avatar" + id)).ToList();
            Make.Set(framework.AddComponent<AvatarsController>(), "singleMaterial", new Material(new Shader("UI/Default")), "defaultAvatar", Make.Sprite("DefaultAvatar"), "localAvatars", avatars);
            GameObject service = Make.Obj("Windows", framework.transform, typeof(Canvas));
            Make.Set(service.AddComponent<WindowService>(), "backgroundFadeImage", Make.Image("BackgroundFade", service.transform), "foregroundFadeImage", Make.Image("ForegroundFade", service.transform));
            Make.Obj("StartupSceneLoader", null, typeof(StartupSceneLoader));
            Make.Obj("Hub", null, typeof(HubController));
        }

        private static AudioController.SFXInfo Sound(string clip, SFXType type)
        {
            return new AudioController.SFXInfo { type = type, clip = Make.Clip(clip), volume = 1f };
        }
    }
}
