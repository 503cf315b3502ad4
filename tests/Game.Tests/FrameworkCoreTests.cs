using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using H.Common;
using H.Framework;
using H.Framework.Audio;
using H.Framework.Config;
using H.Framework.Scenes;
using H.Framework.Windows;
using H.Framework.Windows.Config;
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
            Assert.Same(window, HFramework.Windows.GetTopWindow());
            Assert.True(window.gameObject.activeInHierarchy);
            window.Hide();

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
            HFramework.Scenes.OnLoadScene += n => events.Add("load " + n + " " + HFramework.Scenes.IsLoading() + " " + (oldSceneObject != null));
            HFramework.Scenes.OnSceneLoaded += n => events.Add("loaded " + n + " " + HFramework.Scenes.IsLoading() + " " + (oldSceneObject != null));
            Image fade = Object.FindObjectOfType<SceneFade>().GetComponent<Image>();
            HFramework.FadeIn();
            Engine.Wait(0.5f);
            Assert.Equal(1f, fade.color.a);

            HCommon.Scenes.ReloadScene();
            Engine.Wait(0.5f);

            Assert.Equal(new[] { "load Bouncy True True", "loaded Bouncy False False" }, events);
            Assert.Equal(0f, fade.color.a);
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

            HCommon.Audio.TurnSFX(false);
            Engine.Wait(1f);

            Assert.False(sfx.isPlaying);
            Assert.True(music.isPlaying);
            Assert.False(music.mute);
            Assert.False(HCommon.Audio.PlaySFX(clip).isPlaying);
            Assert.NotNull(HCommon.Audio.GetSfxMixer());
            Assert.Same(HCommon.Audio.GetSfxMixer(), sfx.outputAudioMixerGroup);
            Assert.Same(HCommon.Audio.GetMusicMixer(), music.outputAudioMixerGroup);
            Assert.NotSame(sfx.outputAudioMixerGroup, music.outputAudioMixerGroup);
        }

        [Fact]
        public void MusicOffMutesTheTrackWhichGoesOnUntilBothAreTurnedBackOn()
        {
            if (this.Isolated()) return;
            AudioClip clip = new AudioClip("Clip", 10f);
            int changes = 0;
            HFramework.Audio.OnEnabledChange += () => changes++;
            HFramework.Audio.SetEnabled(AudioToggleMode.Music, false);
            AudioSource music = HFramework.Audio.PlayMusic(clip);
            Engine.Wait(1f);

            Assert.True(music.isPlaying && music.mute);
            Assert.True(HFramework.Audio.GetEnabled(AudioToggleMode.SFX));
            Assert.False(HFramework.Audio.GetEnabled(AudioToggleMode.Both));
            HFramework.Audio.SetEnabled(AudioToggleMode.Both, true);
            Assert.True(music.isPlaying && !music.mute);
            Assert.True(HFramework.Audio.GetEnabled(AudioToggleMode.Both));
            Assert.Equal(2, changes);
        }

        [Fact]
        public void TimedFetchAppliesTheServersJsonNowAndAtTheNextStart()
        {
            if (this.Isolated()) return;
            Directory.CreateDirectory(DataPath);
            File.WriteAllText(Path.Combine(DataPath, "remote_config.json"), "{\"Result\": {\"currencyBannerShownCount\": 9}}");
            ResultConfig result = StartConfigs();
            bool? fetched = null;
            int updates = 0;
            HFramework.Config.OnConfigFetched += ok => fetched = ok;
            result.OnRemoteConfigUpdate += c => updates++;

            Engine.Wait(0.9f);
            Assert.Equal(3, result.currencyBannerShownCount);
            Engine.Wait(0.2f);

            Assert.Equal(9, result.currencyBannerShownCount);
            Assert.True(fetched);
            Assert.Equal(1, updates);
            Assert.NotEqual("[local config]", HFramework.Config.LastConfigFeatchTime);
            this.Restart(nameof(NextStartOffline));
        }

        private void NextStartOffline()
        {
            GameServer.Database.Offline = true;
            ResultConfig result = StartConfigs();
            Assert.Equal(9, result.currencyBannerShownCount);
            bool? fetched = null;
            HFramework.Config.OnConfigFetched += ok => fetched = ok;
            Engine.Wait(1.1f);
            Assert.False(fetched);
        }

        [Fact]
        public void ShareHandsTheTextAndAScreenshotToTheShareSheet()
        {
            if (this.Isolated()) return;
            HFramework.Share.ShareScreenshot("I scored 7");
            Engine.Frame();

            string screenshot = Path.Combine(DataPath, "share.png");
            Assert.Equal("NativeShare: Share(text: I scored 7, files: " + screenshot + ")", Engine.LogLines.Last());
            Assert.True(File.Exists(screenshot));
        }

        /// <summary>
        /// A ConfigModule as a scene holds it, with a game config, a remote config fetching every
        /// second and a remote result config.
        /// </summary>
        private static ResultConfig StartConfigs()
        {
            ConfigsListData list = ScriptableObject.CreateInstance<ConfigsListData>();
            list.configs.Add(ScriptableObject.CreateInstance<GameConfig>());
            list.configs.Add(Config<RemoteConfig>("{\"configFetchDelay\": 1}"));
            ResultConfig result = Config<ResultConfig>("{\"isRemote\": true, \"configID\": \"Result\", \"currencyBannerShownCount\": 3}");
            list.configs.Add(result);
            GameObject go = new GameObject("ConfigModule");
            go.SetActive(false);
            ConfigModule module = go.AddComponent<ConfigModule>();
            typeof(ConfigModule).GetField("configsListData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(module, list);
            go.SetActive(true);
            return result;
        }

        private static T Config<T>(string json) where T : AbstractConfig
        {
            T config = ScriptableObject.CreateInstance<T>();
            JsonUtility.FromJsonOverwrite(json, config);
            return config;
        }
    }
}
