/*
 * Checks framework services through the booted game: the window stack with its timed hide, the
 * scene reload events and the fade, and music and sound effects as separate channels.
 */
using System.Collections.Generic;
using H.Common;
using H.Framework;
using H.Framework.Scenes;
using H.Framework.Windows;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FrameworkCoreTests : World
    {
        [Fact]
        public void WindowOpenedByTypeIsShownOnTopAndDestroyedAfterItsHideAnimation()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();

            Window window = HFramework.Windows.OpenWindow(WindowType.InGamePause);
            Engine.Frame();
            // A window opened by type is on top of the stack after one frame.
            Assert.Same(window, HFramework.Windows.GetTopWindow());
            Assert.True(window.gameObject.activeInHierarchy);
            window.Hide();

            // Hide takes the window off the stack at once, leaving Start on top. The object still
            // lives through the hide animation: it exists at 0.25 s and is destroyed by 0.35 s.
            // Unity's overloaded == makes a destroyed object compare equal to null.
            Assert.Equal(WindowType.Start, HFramework.Windows.GetTopWindow().WindowType);
            Engine.Wait(0.25f);
            Assert.True(window != null);
            Engine.Wait(0.1f);
            Assert.True(window == null);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void SceneLoadRaisesOnLoadSceneThenOnSceneLoadedAndUncoversTheFade()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            GameObject oldSceneObject = new GameObject("Old");
            List<string> events = new List<string>();
            // Each event records the scene name, whether loading is still in progress, and whether
            // the object made in the old scene still exists.
            HFramework.Scenes.OnLoadScene += n => events.Add("load " + n + " " + HFramework.Scenes.IsLoading() + " " + (oldSceneObject != null));
            HFramework.Scenes.OnSceneLoaded += n => events.Add("loaded " + n + " " + HFramework.Scenes.IsLoading() + " " + (oldSceneObject != null));
            Image fade = Object.FindObjectOfType<SceneFade>().GetComponent<Image>();
            // The fade fully covers the screen first, so the reload can be seen uncovering it.
            HFramework.FadeIn();
            Engine.Wait(0.5f);
            Assert.Equal(1f, fade.color.a);

            HCommon.Scenes.ReloadScene();
            Engine.Wait(0.5f);

            // OnLoadScene fires while loading with the old scene still present; OnSceneLoaded
            // fires after loading, with the old object destroyed.
            Assert.Equal(new[] { "load Bouncy True True", "loaded Bouncy False False" }, events);
            Assert.Equal(0f, fade.color.a);
            // Once uncovered, the fade no longer blocks raycasts.
            Assert.False(fade.raycastTarget);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void MutingSfxStopsTheSfxWhileTheMusicPlaysOn()
        {
            if (this.Isolated()) return;
            Start.Game.Boot();
            AudioClip clip = new AudioClip("Clip", 10f);
            AudioSource music = HCommon.Audio.PlayMusic(clip);
            AudioSource sfx = HCommon.Audio.PlaySFX(clip);

            // Only SFX is turned off: the playing effect stops within a second, the music plays on
            // unmuted, and a new PlaySFX returns a source that is not playing.
            HCommon.Audio.TurnSFX(false);
            Engine.Wait(1f);

            Assert.False(sfx.isPlaying);
            Assert.True(music.isPlaying);
            Assert.False(music.mute);
            Assert.False(HCommon.Audio.PlaySFX(clip).isPlaying);
        }
    }
}
