using System.Collections.Generic;
using H.Framework.Windows;
using H.Internal.Animations;
using H.Internal.Avatars;
using H.Internal.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>The hub's window prefabs: leaderboards, profile, avatars, Facebook login, game list, new player.</summary>
    internal static class HubWindows
    {
        /// <summary>
        /// This list is built lazily: each window is made only when enumerated. Windows.Prefabs
        /// enumerates it inside its asset scope through AddRange.
        /// </summary>
        internal static IEnumerable<Window> Prefabs()
        {
            yield return Windows.Window<WindowAbout>(WindowType.About, true);
            yield return Windows.Window<WindowFromPoint>(WindowType.GameList, true);
            yield return Windows.Window<WindowFromPoint>(WindowType.CreatePlayer, true);
            yield return Leaderboards();
            yield return Profile();
            yield return Avatars();
            // The Facebook login window is an info window with a Connect button added, and the
            // button is added before the window is yielded.
            WindowInfo facebook = Windows.Info(WindowType.FacebookLogin);
            Login<FacebookLoginButton>("Connect", facebook);
            yield return facebook;
        }

        private static WindowLeaderboards Leaderboards()
        {
            WindowLeaderboards window = Windows.Window<WindowLeaderboards>(WindowType.Leaderboards, true);
            Change<NextLeaderboardButton>("Next", window);
            Change<PreviousLeaderboardButton>("Previous", window);
            Make.Set(window.gameObject.AddComponent<LeaderboardSwipeListener>(), "startingDelay", 0.3f, "minWidthPercentToSwipe", 0.25f, "minWidthPercentToMove", 0.1f);
            // The row is a root object that serves as the score node template. It is not a child
            // of the window.
            GameObject row = Make.Obj("Row", null, typeof(ScoreNodeView));
            return Make.Set(window, "scoreNodesParent", Make.Obj("Rows", window).transform, "scoreNodePrefab", Make.Set(row.GetComponent<ScoreNodeView>(), "firstPlaceIcon", Make.Obj("FirstPlace", row.transform),
                "placeField", Make.Text("Place", row.transform), "avatar", Avatar<LeaderboardsAvatarView>("Avatar", row.transform), "nameField", Make.Text("Name", row.transform), "scoreField", Make.Text("Score", row.transform)));
        }

        private static Window Profile()
        {
            WindowFromPoint window = Windows.Window<WindowFromPoint>(WindowType.Profile, true);
            InputField nickname = Make.Obj("Nickname", window, typeof(InputField), typeof(PlayerNicknameField)).GetComponent<InputField>();
            // This listens to the end of an edit, not to every change.
            nickname.onEndEdit.AddListener(nickname.GetComponent<PlayerNicknameField>().OnFinishEdit);
            Make.Obj("NicknameLabel", window, typeof(Text), typeof(PlayerNicknameLabel));
            Avatar<CurrentPlayerAvatarView>("PlayerAvatar", window.transform).gameObject.AddComponent<ProfileAvatarIcon>();
            Button edit = Make.Button("EditAvatar", window);
            edit.onClick.AddListener(edit.gameObject.AddComponent<AvatarEditButton>().OpenAvatarsWindow);
            // The profile's Facebook button gets its own reward and status children, like Connect.
            Login<SettingsFBLoginButton>("Facebook", window);
            return window;
        }

        private static Window Avatars()
        {
            WindowAvatar window = Windows.Window<WindowAvatar>(WindowType.Avatars, true);
            // The avatar choice is a root template for AvatarListBuilder. It is not a child of the
            // window.
            GameObject button = Make.Obj("AvatarChoice", null, typeof(Animator), typeof(Button), typeof(AvatarButton));
            AvatarButton choice = Make.Set(button.GetComponent<AvatarButton>(), "buttonFrame", Make.Obj("Frame", button.transform));
            button.GetComponent<Button>().onClick.AddListener(choice.SetCurrentAvatar);
            // A null name puts the avatar view on the button itself.
            Avatar<AvatarView>(null, button.transform);
            ScrollRect list = Make.Add<ScrollRect>("List", window);
            GameObject grid = Make.Obj("Grid", list, typeof(GridLayoutGroup), typeof(AvatarListBuilder));
            list.content = grid.GetComponent<RectTransform>();
            grid.GetComponent<GridLayoutGroup>().constraintCount = 4;
            Make.Set(grid.GetComponent<AvatarListBuilder>(), "avatarButtonPrefab", button, "triggerName", "build");
            return window;
        }

        /// <summary>An avatar view with its image, on a new child of that name, or on the given object when the name is null.</summary>
        private static T Avatar<T>(string name, Transform parent) where T : AvatarView
        {
            // With a null name the component goes on the parent itself, and no Animator is added.
            GameObject go = name == null ? parent.gameObject : Make.Obj(name, parent, typeof(Animator));
            // This reuses an Image or view already on the object instead of adding a second one.
            Image image = go.GetComponent<Image>() ?? go.AddComponent<Image>();
            return Make.Set(go.GetComponent<T>() ?? go.AddComponent<T>(), "avatarImage", image);
        }

        private static void Change<T>(string name, Component parent) where T : ChangeLeaderboardButton
        {
            Button button = Make.Button(name, parent);
            button.onClick.AddListener(button.gameObject.AddComponent<T>().OnClick);
        }

        private static void Login<T>(string name, Component parent) where T : FacebookLoginButton
        {
            Button button = Make.Button(name, parent);
            // The reward text, reward icon and status text are made as children of the button.
            T login = Make.Set(button.gameObject.AddComponent<T>(), "rewardValueField", Make.Text("Reward", button), "rewardCurrencyIcon", Make.Image("RewardIcon", button), "connectionStatusText", Make.Text("Status", button));
            button.onClick.AddListener(login.OnClick);
        }
    }
}
