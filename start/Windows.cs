using System.Collections.Generic;
using H.Common;
using H.Framework;
using H.Framework.Windows;
using H.Internal;
using H.Internal.CrossPromo;
using H.Internal.RetentionBonus;
using H.Internal.Windows;
using H.Internal.Windows.Animations;
using H.Internal.Windows.InGameWindows.CurrencyAddAnimation;
using H.Internal.Windows.RetentionBonus;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
    /// <summary>
    /// The window prefabs, one per WindowType that the code opens, with the children their fields
    /// point at and the buttons wired as the prefab files wire them.
    /// </summary>
    internal static class Windows
    {
        /// <summary>
        /// Everything is built inside one asset scope, the hub windows included, because AddRange
        /// enumerates their lazy list here.
        /// </summary>
        internal static List<Window> Prefabs()
        {
            using (Engine.BuildingAssets())
            {
                // One reward animation is shared by the result window and the customization
                // window.
                AddCurrencyAnimation reward = Reward();
                // Info and Error come from the same builder and differ only in their type.
                List<Window> windows = new List<Window> { Start(), Pause(), Continue(), Result(reward), Info(WindowType.Info), Info(WindowType.Error), Settings(), Customization(reward) };
                windows.Add(Window<AsyncLoaderWindow>(WindowType.AsyncLoader));
                windows.AddRange(HubWindows.Prefabs());
                return windows;
            }
        }

        /// <summary>A window of that type; one with a close button also closes on Escape.</summary>
        internal static T Window<T>(WindowType type, bool closeable = false) where T : Window
        {
            // The object is named after its window type.
            GameObject go = Make.Obj(type.ToString(), null, typeof(RectTransform), typeof(CanvasGroup), typeof(Animator), typeof(T));
            // WindowFade and its subclasses take the time in animationTime, and every other window
            // takes it in animationDuration. Both get 0.3.
            T window = Make.Set(go.GetComponent<T>(), "windowType", type, typeof(WindowFade).IsAssignableFrom(typeof(T)) ? "animationTime" : "animationDuration", 0.3f);
            if (closeable)
            {
                go.AddComponent<CloseableWindow>();
                Make.Button("Close", window, window.CloseButtonClick);
            }

            return window;
        }

        private static WindowStart Start()
        {
            WindowStart start = Window<WindowStart>(WindowType.Start);
            Transform holder = Make.Obj("CustomizeHolder", start).transform;
            // The save is read when the button is clicked, not when it is built.
            Image customize = Make.Button("Customize", holder, () => HCommon.Windows.OpenCustomization(HCommon.Save.GetGameSave<GameSaveData>())).gameObject.AddComponent<Image>();
            Make.Image("Available", customize, "Available").gameObject.AddComponent<CustomizationAvailableMark>();
            GameObject timer = Make.Obj("GiftTimer", holder);
            Make.Text("Time", timer.transform);
            GameObject giftIcon = Make.Image("GiftIcon", customize, "Gift").gameObject;
            // The gift icon starts hidden, so the brush shows first.
            giftIcon.SetActive(false);
            Animator swap = holder.gameObject.AddComponent<Animator>();
            // Both swap states play SwapButton over 0.3. These parameter names must match the ones
            // set on this animator at run time.
            swap.runtimeAnimatorController = new RuntimeAnimatorController("Brush").AddState("Brush", 0f, null).AddState("ToGift", 0.3f, null, "SwapButton").AddState("ToBrush", 0.3f, null, "SwapButton")
                .AddTransition(null, "ToGift", "swapButton", "isGiftActivate").AddTransition("ToGift", "ToBrush", "!isGiftActivate");
            Make.Set(holder.gameObject.AddComponent<RetentionButtonController>(), "retentionTimer", timer, "customizationButton", customize.gameObject, "customizationImage", customize,
                "brushIcon", Make.Image("Brush", customize, "Brush").gameObject, "giftIcon", giftIcon, "buttonAnimator", swap);
            // The lambdas look up the window service at click time.
            Make.Button("Settings", start, () => HCommon.Windows.OpenSettings());
            Make.Button("Leaderboards", start, () => HInternal.Windows.OpenLeaderboards());
            Make.Button("Profile", start, () => HInternal.Windows.OpenProfile());
            Make.Button("FacebookLogin", start, () => HInternal.Windows.OpenFacebookLogin());
            GameObject promo = Make.Obj("CrossPromo", start, typeof(CanvasGroup), typeof(Animator), typeof(Image), typeof(Button), typeof(CrossPromoController));
            promo.GetComponent<Button>().onClick.AddListener(promo.GetComponent<CrossPromoController>().PromoButtonClick);
            Make.Set(promo.GetComponent<CrossPromoController>(), "crossPromoImage", promo.GetComponent<Image>(), "crossPromoBackground", Make.Image("PromoBackground", promo.transform),
                "crossPromoCanvasGroup", Make.Set(promo.AddComponent<FadeInOutCanvasGroup>(), "canvasGroup", promo.GetComponent<CanvasGroup>(), "animator", promo.GetComponent<Animator>()));
            // Play is wired to two actions: it hides this window and starts the gameplay.
            return Make.Set(start, "raycastBlocker", Make.Image("Blocker", start), "customizeButton", customize.gameObject, "startButton", Make.Button("Play", start, start.Hide, HCommon.Game.GameplayStart).gameObject,
                "baseColorImages", new[] { Make.Image("Background", start) }, "secondColorImages", new Image[0]);
        }

        private static WindowPause Pause()
        {
            WindowPause pause = Window<WindowPause>(WindowType.InGamePause);
            // Both the full-screen area and the Resume button resume the game.
            return Make.Set(pause, "raycastBlocker", Make.Image("Blocker", pause), "background", Make.Image("Background", pause).gameObject,
                "resumeFullScreenButton", Make.Button("ResumeScreen", pause, HCommon.Game.ResumeGame).gameObject, "resumeButton", Make.Button("Resume", pause, HCommon.Game.ResumeGame).gameObject,
                "restartButton", Make.Button("Restart", pause, HCommon.Game.RestartGame).gameObject, "baseColorImages", new Image[0], "secondColorImages", new Image[0]);
        }

        private static WindowContinue Continue()
        {
            WindowContinue window = Window<WindowContinue>(WindowType.InGameContinue);
            Make.Button("Continue", window, window.OnClickContinue);
            Make.Button("Skip", window, HFramework.Windows.CloseContinue);
            return Make.Set(window, "currentScoreField", Make.Text("Score", window), "bestScoreField", Make.Text("BestScore", window),
                "baseColorImages", new Image[0], "secondColorImages", new Image[0], "continueScreenColorTexts", new Text[0]);
        }

        private static WindowResult Result(AddCurrencyAnimation reward)
        {
            WindowResult result = Window<WindowResult>(WindowType.InGameResult);
            // Restart is wired to the restart ad and to RestartGame.
            Make.Button("Restart", result, HCommon.Interstital.ShowRestartAdVideo, HCommon.Game.RestartGame);
            Make.Button("Share", result, HCommon.Share.ShareScreenshot);
            GameObject banners = Make.Obj("Banners", result);
            Button ad = Make.Button("CurrencyAd", banners.transform);
            Button promo = Make.Button("PromoResult", banners.transform);
            promo.gameObject.AddComponent<Image>();
            Make.Set(banners.AddComponent<ResultBannersContainer>(), "currencyAdButton", Make.Set(ad.gameObject.AddComponent<CurrencyAdButton>(), "button", ad),
                "resultCrossPromoButton", Make.Set(promo.gameObject.AddComponent<ResultCrossPromoButton>(), "promoButton", promo));
            // The link is a root template for AdvancedPlayerButtons. It is not a child of the
            // result window.
            GameObject link = Make.Obj("Link", null, typeof(Image), typeof(Button), typeof(URLButton));
            Make.Add<AdvancedPlayerButtons>("AdvancedButtons", result, "buttonPrefab", link.GetComponent<URLButton>());
            // The shared reward is given to the result window as its prefab.
            return Make.Set(result, "currentScoreField", Make.Text("Score", result), "bestScoreField", Make.Text("BestScore", result),
                "baseColorImages", new Image[0], "secondColorImages", new Image[0], "resultScreenColorTexts", new Text[0], "resultScreenColorImages", new Image[0], "currencyAdControllerPrefab", reward);
        }

        internal static WindowInfo Info(WindowType type)
        {
            WindowInfo info = Window<WindowInfo>(type);
            // Info windows are not made closeable, so this is their only Close button. Close and
            // Cancel both cancel and hide, while Ok confirms and hides.
            return Make.Set(info, "titleField", Make.Text("Title", info), "textField", Make.Text("Text", info),
                "closeButton", Make.Button("Close", info, info.OnClickCancel, info.Hide).gameObject, "cancelButton", Make.Button("Cancel", info, info.OnClickCancel, info.Hide).gameObject,
                "okButton", Make.Button("Ok", info, info.OnClickOk, info.Hide).gameObject);
        }

        private static Window Settings()
        {
            WindowFromPoint settings = Window<WindowFromPoint>(WindowType.Settings, true);
            Toggle sound = Make.Obj("Sound", settings, typeof(Toggle), typeof(SFXSettingsToggle)).GetComponent<Toggle>();
            sound.onValueChanged.AddListener(sound.GetComponent<SFXSettingsToggle>().OnChangeStatus);
            Toggle music = Make.Obj("Music", settings, typeof(Toggle), typeof(MusicSettingsToggle)).GetComponent<Toggle>();
            music.onValueChanged.AddListener(music.GetComponent<MusicSettingsToggle>().OnChangeStatus);
            Make.Button("About", settings, () => HInternal.Windows.OpenAbout());
            return settings;
        }

        private static WindowCustomization Customization(AddCurrencyAnimation reward)
        {
            WindowCustomization window = Window<WindowCustomization>(WindowType.Customization, true);
            GameObject gift = Make.Obj("Gift", window, typeof(Image), typeof(Animator), typeof(Button), typeof(GiftButtonController));
            GiftButtonController giftButton = gift.GetComponent<GiftButtonController>();
            gift.GetComponent<Button>().onClick.AddListener(giftButton.OnClick);
            // The button is off while Pending. Ready and Disabled each take 0.5 and switch
            // interactable on or off.
            gift.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("Pending").AddState("Pending", 0f, Interactable(false))
                .AddState("Ready", 0.5f, Interactable(true), "TriggerEnableButton").AddState("Disabled", 0.5f, Interactable(false), "TriggerDisableButton")
                .AddTransition(null, "Ready", "forceEnabled").AddTransition(null, "Ready", "isGiftEnabled").AddTransition("Ready", "Disabled", "!isGiftEnabled");
            GameObject cash = Make.Obj("CashBonus", gift.transform);
            GameObject received = Make.Obj("ItemReceived", null, typeof(ItemRecieveAnimation));
            Make.Set(giftButton, "readyColor", new Color(0.3f, 0.8f, 0.3f, 1f), "pendingColor", new Color(0.5f, 0.5f, 0.5f, 1f), "giftbuttonAnimator", gift.GetComponent<Animator>(),
                "giftImage", Make.Image("GiftImage", gift.transform), "infoText", Make.Text("GiftInfo", gift.transform), "timerText", Make.Text("GiftTimer", gift.transform),
                "cashBonusText", Make.Text("Cash", cash.transform), "buttonImage", gift.GetComponent<Image>(), "cashBonusContainer", cash, "addCurrencyAnim", reward,
                "itemRecieveAnim", Make.Set(received.GetComponent<ItemRecieveAnimation>(), "recievedItem", Make.Image("Item", received.transform), "hideTimer", 1.5f,
                    "animationContent", Make.Add<CanvasGroup>("Content", received.transform)));
            GameObject item = Make.Obj("Item", null, typeof(RectTransform), typeof(Animator), typeof(Button), typeof(VanityItemButton));
            VanityItemButton button = Make.Set(item.GetComponent<VanityItemButton>(), "itemIcon", Make.Image("Icon", item.transform), "itemShadow", Make.Image("Shadow", item.transform),
                "priceField", Make.Text("Price", item.transform), "currencyIcon", Make.Image("Currency", item.transform), "lockedColor", new Color(0.5f, 0.5f, 0.5f, 1f));
            item.GetComponent<Button>().onClick.AddListener(button.OnClick);
            // The trigger name reciviedAnim must match the name the button sets at run time.
            item.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController("Idle").AddState("Idle", 0f, null).AddState("Recieved", 0.5f, null, "SwapView")
                .AddTransition(null, "Recieved", "reciviedAnim");
            return Make.Set(window, "smallListContainer", List("SmallList", window), "fullScreenListContainer", List("FullList", window), "buttonPrefab", item,
                "categoryHeaderPrefab", Make.Obj("Header", null, typeof(RectTransform)), "categoryContainerPrefab", Make.Obj("Category", null, typeof(RectTransform)), "giftButtonController", giftButton, "biggerWindowHeight", 1600f);
        }

        /// <summary>What a clip sets on the button of its object.</summary>
        private static System.Action<GameObject> Interactable(bool on)
        {
            // This throws if the object has no Button. The gift that gets these clips has one.
            return go => go.GetComponent<Button>().interactable = on;
        }

        private static ScrollRect List(string name, Component parent)
        {
            ScrollRect list = Make.Add<ScrollRect>(name, parent);
            list.content = Make.Obj("Content", list, typeof(RectTransform)).GetComponent<RectTransform>();
            return list;
        }

        /// <summary>The "+N" reward: counter, icons, two coin explosions and the coin that flies.</summary>
        private static AddCurrencyAnimation Reward()
        {
            GameObject reward = Make.Obj("Reward", null, typeof(RectTransform), typeof(AddCurrencyAnimation));
            Text counter = Make.Text("Counter", reward.transform);
            List<ExplodeAnimation> explosions = new List<ExplodeAnimation>();
            // Two explosions. With coinsPerExplosion at its default of 5, one reward throws 10
            // coins.
            for (int i = 0; i < 2; i++)
            {
                // The cloud holder is made at the root and then moved under its explosion, keeping
                // its local values.
                GameObject clouds = Make.Obj("Clouds", null);
                Make.Image("Cloud", clouds.transform);
                explosions.Add(Make.Add<ExplodeAnimation>("Explosion", reward.transform, "flashImage", Make.Image("Flash", reward.transform), "smokeCloudsParent", clouds.transform));
                clouds.transform.SetParent(explosions[i].transform, false);
            }

            // Resources.Load returns null when there is no CurrencyAnimation asset, and that null
            // ends up in parameters.
            return Make.Set(reward.GetComponent<AddCurrencyAnimation>(), "parameters", Resources.Load<CurrencyAnimationParameters>("CurrencyAnimation"),
                "content", Make.Add<CanvasGroup>("Content", reward.transform), "rotators", Make.Add<CanvasGroup>("Rotators", reward.transform), "addedText", Make.Text("Added", reward.transform),
                "counterText", counter, "currencyIcons", new[] { Make.Image("CurrencyIcon", reward.transform) }, "counterFlash", Make.Obj("CounterFlash", counter, typeof(Image), typeof(CurrencyFlash)).GetComponent<CurrencyFlash>(),
                "explosions", explosions.ToArray(), "coinPrefab", Make.Image("RewardCoin", null));
        }
    }
}
