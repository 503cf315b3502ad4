using UnityEngine;
using UnityEngine.Events;
using H.Framework;
using H.Common.Config;

namespace H.Common
{
	public static partial class HCommon
	{
		/// <summary>
		/// Access config api using this object.
		/// </summary>
		public static class Config
		{
			/// <summary>
			/// Lazily set by InitConfig; the setter on ConfigController can also replace it.
			/// </summary>
			private static IConfigController configController;

			private static IConfigController ConfigController
			{
				// Reading runs InitConfig first, so the controller exists before any config call.
				get
				{
					InitConfig();
					return configController;
				}
				// Assigning null makes the next read find or create a controller again.
				set
				{
					configController = value;
				}
			}

			/// <summary>
			/// Initialize hyper casual remote config api.
			/// </summary>
			public static void InitConfig()
			{
				// Public so config can be set up before other APIs; repeated calls do nothing once
				// a controller is held.
				if (configController == null)
					configController = GameObjectHelper.FindController<IConfigController, MockConfigController, ConfigController>();
				// Creates the "ConfigController" object only if none was found in the scene.
				if (configController == null)
					configController = GameObjectHelper.AddController<IConfigController, MockConfigController, ConfigController>("ConfigController", true);
			}

			/// <summary>
			/// Function called whenever GameConfig is set
			/// </summary>
			public static UnityAction<string> OnConfigSet
			{
				get
				{
					// These callbacks live on HFramework.Config, not on the local controller, so
					// they work without InitConfig.
					return HFramework.Config.OnCurrentGameConfigChanged;
				}
				set
				{
					// Assignment replaces existing handlers; use += to add one.
					HFramework.Config.OnCurrentGameConfigChanged = value;
				}
			}

			/// <summary>
			/// Returns GameConfig based on current GameSettings
			/// </summary>
			public static H.Framework.Config.GameConfig GetGameConfig()
			{
                // Read from HFramework directly; returns whatever is current, which may be unset
                // before SetupGameConfig.
                return HFramework.Config.CurrentGameConfig;
            }

            /// <summary>
            /// Returns AuthConfig based on current GameSettings
            /// </summary>
            public static H.Framework.Config.AnalyticsConfig GetAnalyticsConfig()
			{
				// Goes through ConfigController, so this creates the controller if needed.
				return ConfigController.GetAnalyticsConfig();
			}

			/// <summary>
			/// Sets GameConfig of current game. (gameName in GamesSettings)
			/// </summary>
			public static bool SetupGameConfig(string gameName)
			{
				// The returned bool reports whether the setup succeeded, for example whether the
				// name was known.
				return ConfigController.SetupCurrentGameConfig(gameName);
			}

			/// <summary>
			/// Sets GameConfig of current game based on GameConfig
			/// </summary>
			public static bool SetupGameConfig(H.Framework.Config.GameConfig config)
			{
				// Overload that sets the current config from an object instead of looking up a
				// name.
				return ConfigController.SetupCurrentGameConfig(config);
			}

			/// <summary>
			/// Function called whenever config is received. True is success / saw config set.
			/// </summary>
			public static UnityAction<bool> OnConfigFetched
			{
				get
				{
					// The bool passed to handlers is true on success.
					return HFramework.Config.OnConfigFetched;
				}
				set
				{
					// Replaces earlier handlers on HFramework.Config.
					HFramework.Config.OnConfigFetched = value;
				}
			}
		}
	}
}
