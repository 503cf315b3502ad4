/*
 * Drives the in-game HUD canvas: font, colors, score text and soft currency counter. Create
 * applies the current game config and records which game it was built for; Show and Hide toggle
 * the canvas children in answer to game start, continue and loss. While soft currency is enabled,
 * the counter follows shop currency updates from game start until game end and is refreshed on
 * wallet switches. Subscriptions made in Start are removed in OnDestroy unless the application is
 * quitting.
 */
using UnityEngine;
using UnityEngine.UI;
using H.Internal.Windows;
using H.Internal;
using H.Framework;
using H.Framework.Config;
using H.Framework.Utils;

namespace H.Common
{
    /// <summary>
    /// Behaviour to handle game interface
    /// </summary>
    
    public class GameplayInterfaceController : Singleton<GameplayInterfaceController>, IGameplayInterface
    {
        private Transform canvasTransform;
        [SerializeField] private Text scoreField;
        [SerializeField] private Image[] colorizedImages;
        [SerializeField] private Font defaultFont;
        private Font gameFont;
        [SerializeField] private DorraniaSoftCurrencyCounter softCurrencyCounter;
        /// <summary>
        /// Game name captured in Create; Show keeps the HUD hidden while another game's config is
        /// current.
        /// </summary>
        private string configuredGame;

        private void Awake()
        {
            canvasTransform = this.transform;
        }

        private void Start()
        {
            // With soft currency disabled, the tracking handlers are never subscribed, so game
            // start and end do not update the counter.
            if (HCommon.Config.GetGameConfig().EconomyConfig.IsSoftCurrencyDisabled)
            {
                softCurrencyCounter.DisableSoftCurrencyCounter();
            }
            else
            {
                HCommon.Game.OnGameStarted += StartTracking;
                HCommon.Game.OnGameEnded += StopTracking;
            }
            HCommon.Game.OnGameStarted += Show;
            HCommon.Game.OnGameContinue += Show;
            HCommon.Game.OnGameplayLost += Hide;
            HFramework.Economy.OnGameWalletSwitched += OnGameWalletSwitched;
        }

        private void OnGameWalletSwitched()
        {
           
           StartTracking();
        }

       
        private void StartTracking()
        {
            UpdateCurrencyCounter(HCommon.Shop.GetSoftCurrency());
            // Removed first, so each wallet switch keeps one subscription, which StopTracking removes.
            HCommon.Shop.OnSoftCurrencyUpdate -= UpdateCurrencyCounter;
            HCommon.Shop.OnSoftCurrencyUpdate += UpdateCurrencyCounter;
        }

        private void StopTracking()
        {
            HCommon.Shop.OnSoftCurrencyUpdate -= UpdateCurrencyCounter;
        }
        public void Create(Font font)
        {
            gameFont = font;
            // A null font falls back to the inspector's default, but gameFont keeps the null, so
            // GetGameFont then returns null.
            if (gameFont == null)
                SetFont(defaultFont);
            else
                SetFont(gameFont);

            var gameConfig = HCommon.Config.GetGameConfig();

            configuredGame = HCommon.Config.GetGameConfig().GameName;
            
            // colors for UI elements
            ColorizeInterface(gameConfig);
           
            // configuration of currency counter
            BuildCurrencyCounter(gameConfig);

            UpdateScore(0);
            Show();
        }

        public Font GetGameFont()
        {
            return gameFont;
        }

        private void SetFont(Font font)
        {
            // Includes inactive children, so hidden texts get the font too.
            Text[] textComponents = GetComponentsInChildren<Text>(true);
            foreach (var text in textComponents)
                text.font = font;
        }

        // sets interface to use proper colors
        private void ColorizeInterface(GameConfig gameConfig)
        {
            Color topBarColor = gameConfig.TopBarColor;
            // Every text, including inactive ones, takes the top bar color; only the listed images
            // take the base color.
            Text[] textComponents = GetComponentsInChildren<Text>(true);
            foreach (var text in textComponents)
                text.color = topBarColor;

            foreach (var image in colorizedImages)
                image.color = gameConfig.BaseColor;
        }

        private void BuildCurrencyCounter(GameConfig gameConfig)
        {
            if (gameConfig.EconomyConfig.IsSoftCurrencyDisabled)
            {
                softCurrencyCounter.DisableSoftCurrencyCounter();
                return;
            }

            softCurrencyCounter.Icon.sprite = gameConfig.EconomyConfig.SoftCurrencyIcon;
        }

        private void UpdateCurrencyCounter(long currencyValue)
        {
            if (softCurrencyCounter.IsDisabled)
                return;

            // The "0" format writes plain digits without separators, for example 1500 as "1500".
            softCurrencyCounter.Field.text = currencyValue.ToString("0");
        }

        public void Show()
        {
            // For example, after Create for one game, switching the config to another game keeps
            // the HUD hidden; it also stays hidden while a result window is open.
            if (HCommon.Config.GetGameConfig().GameName == configuredGame && HInternal.Windows.GetWindow<WindowResult>()==null)
                SetChildActive(true);
        }

        public void Hide()
        {
            SetChildActive(false);
        }

        private void SetChildActive(bool isActive)
        {
            // Only the children are toggled; this object stays active, so its handlers keep
            // receiving events.
            for (int i = 0; i < canvasTransform.childCount; ++i)
                canvasTransform.GetChild(i).gameObject.SetActive(isActive);
        }

        public void UpdateScore(long score)
        {
            scoreField.text = score.ToString("0");
        }

        public long GetScore()
        {
            long result = 0;
            // Reads the score back from the text; text that does not parse, such as an empty
            // field, gives 0.
            long.TryParse(scoreField.text, out result);
            return result;
        }

        private void OnDestroy()
        {
            if(!GameController.IsQuitting)
            StopListening();
        }

        private void StopListening()
        {
            HCommon.Game.OnGameStarted -= Show;
            HCommon.Game.OnGameContinue -= Show;
            HCommon.Game.OnGameStarted -= StartTracking;
            HCommon.Game.OnGameplayLost -= Hide;
            HCommon.Game.OnGameEnded -= StopTracking;
            HCommon.Shop.OnSoftCurrencyUpdate -= UpdateCurrencyCounter;
            
            HFramework.Economy.OnGameWalletSwitched -= OnGameWalletSwitched;
        }
    }
}
