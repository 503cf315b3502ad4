/*
 * Per-game settings asset: save data references, economy and custom configs, icons, theme colors,
 * font, display name and startup scene. ConfigModule finds it by GameName and tracks one as the
 * current game. The EconomyConfig and CustomConfig getters raise the nested asset's OnReturn, so
 * listeners see those reads as they see top-level ones.
 */
using H.Common;
using H.Framework.Utils;
using UnityEngine;

namespace H.Framework.Config
{
    [CreateAssetMenu(fileName = "GameConfig.asset", menuName = "Dorrania/Config/GameConfig")]
    public class GameConfig : AbstractConfig
    {
        [SerializeField] GameSaveData localSave;
        [SerializeField] GameSaveData cloudSave;

        [SerializeField, Space] GameEconomyConfig economyConfig;

        /// <summary>
        /// Accepts any AbstractConfig subclass, so a game can carry settings of its own type here.
        /// </summary>
        [SerializeField] AbstractConfig customConfig;

        [SerializeField] Sprite normalIcon;
        [SerializeField] Sprite promoIcon;
        [SerializeField] Sprite continueIcon;

        /// <summary>
        /// The Color properties below return these SerializableColor fields, which relies on
        /// SerializableColor converting implicitly to Color.
        /// </summary>
        [SerializeField, Header("Game color config"), Space]
        SerializableColor topBarColor;

        [SerializeField] SerializableColor baseColor;
        [SerializeField] SerializableColor secondColor;
        [SerializeField] SerializableColor retentionBonusColor;
        [SerializeField] SerializableColor continueBackgroundColor;
        [SerializeField] SerializableColor resultScreenColor;

        [SerializeField] Font font;
        
        /// <summary>
        /// Key used by ConfigModule.GetGameConfig and passed to OnCurrentGameConfigChanged. It
        /// keeps the bracketed placeholder until set in the inspector, and it needs to be unique
        /// among GameConfigs because lookup returns the first match.
        /// </summary>
        [SerializeField, Space] string gameName = "[Game Name]";

        [SerializeField, Space] string startupSceneName = string.Empty;

        public string StartupSceneName
        {
            get
            {
                return startupSceneName;
            }
        }

        public string GameName
        {
            get
            {
                return gameName;
            }
        }

        public Sprite NormalIcon
        {
            get
            {
                return normalIcon;
            }
        }

        public Sprite PromoIcon
        {
            get
            {
                return promoIcon;
            }
        }

        public Sprite ContinueIcon
        {
            get
            {
                return continueIcon;
            }
        }

        public Color TopBarColor
        {
            get
            {
                return topBarColor;
            }
        }

        public Color BaseColor
        {
            get
            {
                return baseColor;
            }
        }

        public Color SecondColor
        {
            get
            {
                return secondColor;
            }
        }

        public Color ResultScreenColor
        {
            get
            {
                return resultScreenColor;
            }
        }

        public Color ContinueBackgroundColor
        {
            get
            {
                return continueBackgroundColor;
            }
        }

        public GameSaveData LocalSave
        {
            get
            {
                return localSave;
            }
        }

        public GameSaveData CloudSave
        {
            get
            {
                return cloudSave;
            }
        }

        /// <summary>
        /// The only property here with a setter, so code can swap the font on the asset at runtime.
        /// </summary>
        public Font Font
        {
            get
            {
                return font;
            }

            set
            {
                font = value;
            }
        }

        public GameEconomyConfig EconomyConfig
        {
            get
            {
                if (economyConfig != null)
                {
                    economyConfig.TryDispatchOnReturn();
                }

                return economyConfig;
            }
        }

        public AbstractConfig CustomConfig
        {
            get
            {
                if (customConfig != null)
                {
                    customConfig.TryDispatchOnReturn();                
                }
                
                return customConfig;
            }
        }

        public Color RetentionBonusColor
        {
            get
            {
                return retentionBonusColor;
            }
        }
    }
}
