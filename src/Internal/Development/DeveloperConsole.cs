/*
 * Debug panel that shows the build date, the signed-in user's id and the live time scale. Each
 * time it is enabled, it builds a column of buttons from a prefab. Fixed entries come first, then
 * custom actions registered on the DeveloperConsoleController singleton, and Close comes last. Old
 * buttons are destroyed before new ones are built, so re-enabling the panel or calling
 * ResetButtons never leaves duplicates.
 */
using System.Collections.Generic;
using H.Common;
using H.Common.Analytics;
using H.Framework;
using H.Framework.Config;
using H.Framework.Utils;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Internal.Development
{
	public class DeveloperConsole : MonoBehaviour
	{
		[SerializeField]
		private Text buildDateField;

		[SerializeField]
		private Text uidField;

		[SerializeField]
		private Text timeScaleField;

		[SerializeField]
		private GameObject buttonPrefab;

		[SerializeField]
		private GameObject configsWindowPrefab;

		[SerializeField]
		private float timeScaleChangeValue = 0.1f;

		private GameObject configsWindow;
		private List<GameObject> buttons = new List<GameObject>();

		/// <summary>
		/// Instantiated on first use beside this panel, under the same parent. Unity's null check
		/// makes it be recreated if the window object has been destroyed.
		/// </summary>
		private GameObject ConfigsWindow
		{
			get
			{
				if (configsWindow == null)
				{
					configsWindow = Instantiate(configsWindowPrefab, transform.parent);
				}
				return configsWindow;
			}
		}

		private void Awake()
		{
			if (configsWindowPrefab == null)
			{
				// Only logs the problem. Nothing stops ConfigsWindow from being used later.
				Debug.LogErrorFormat("{0}: Configs window prefab is null. Find \"ConfigsWindow\" in project and assign it", name);
			}
		}

		private void OnEnable()
		{
			buildDateField.text = GetBuildDate();
			uidField.text = HFramework.Auth.CurrentUser.UId;
			ClearButtons();
			PrepareButtons();
		}

		private void Update()
		{
			// Refreshed every frame, so time scale changes made elsewhere also show here.
			timeScaleField.text = string.Format("TimeScale: {0:0.00}", Time.timeScale);
		}

		[UsedImplicitly]
		public void IncreaseTimeScale()
		{
			ChangeTimeScale(Time.timeScale + timeScaleChangeValue);
		}

		[UsedImplicitly]
		public void DecreaseTimeScale()
		{
			ChangeTimeScale(Time.timeScale - timeScaleChangeValue);
		}

		private void ChangeTimeScale(float value)
		{
			// Example: at 0.05, decreasing by 0.1 gives -0.05, which is clamped to 0 and pauses
			// scaled time. The upper bound is 100.
			Time.timeScale = Mathf.Clamp(value, 0f, 100f);
		}

		private string GetBuildDate()
		{
			BuildDate buildDate = Resources.Load<BuildDate>("BuildDate");
			if (buildDate == null)
			{
				return string.Empty;
			}
			string result = buildDate.buildDate;
			// The string is copied before the asset is unloaded, so the returned value stays
			// usable.
			Resources.UnloadAsset(buildDate);
			return result;
		}

		private void ClearButtons()
		{
			for (int i = 0; i < buttons.Count; i++)
			{
				// Object.Destroy takes effect at the end of the frame, while the list is emptied
				// at once, so new buttons never mix with old entries.
				Object.Destroy(buttons[i]);
			}
			buttons.Clear();
		}

		private void PrepareButtons()
		{
			DeveloperConsoleController instance = Singleton<DeveloperConsoleController>.GetInstance();
			PrepareButton("Add soft currency", instance.AddSoftCurrency);
			PrepareButton("Log configs", LogConfigs);
			PrepareButton("Delete user and quit", DeleteUser);
			// Custom buttons appear in the dictionary's enumeration order.
			foreach (KeyValuePair<string, UnityAction> customAction in instance.customActions)
			{
				PrepareButton(customAction.Key, customAction.Value);
			}
			PrepareButton("Close", instance.CloseConsole);
		}

		/// <summary>
		/// Removes the auth user and every PlayerPrefs key, then quits, so the next launch starts
		/// as a new player.
		/// </summary>
		private void DeleteUser()
		{
			Debug.LogFormat("clear data - uid: {0}", HFramework.Auth.CurrentUser.UId);
			HFramework.Auth.DeleteUser();
			PlayerPrefs.DeleteAll();
			Application.Quit();
		}

		private void LogConfigs()
		{
			string text = string.Format("\nConfigs:\nlast fetch: {0}\n\n", HFramework.Config.LastConfigFeatchTime);
			foreach (AbstractConfig config in HFramework.Config.Configs)
			{
				string configText = string.Format("{0}: {1}\n\n", config.name, JsonUtility.ToJson(config, true));
				Debug.Log(configText);
				text += configText;
			}
			Debug.LogFormat("configs lenght: {0}", text.Length);
			int length = text.Length;
			// Every config has already been logged in full above. Example: 12500 characters are
			// cut to the first 10000, followed by a note reading (12500/10000).
			if (length > 10000)
			{
				text = text.Substring(0, 10000);
				text += string.Format("\n\n\nMax lenght reached ({0}/{1})\nYou can read all configs in console", length, 10000);
			}
			ConfigsWindow.GetComponentInChildren<Text>().text = text;
			ConfigsWindow.gameObject.SetActive(true);
		}

		private void PrepareButton(string title, UnityAction action)
		{
			// Parented to this panel's transform so the buttons lay out inside it.
			GameObject buttonObject = Instantiate(buttonPrefab, transform);
			Text titleText = buttonObject.GetComponentInChildren<Text>();
			titleText.text = title;
			Button button = buttonObject.GetComponentInChildren<Button>();
			button.onClick.AddListener(action);
			buttons.Add(buttonObject);
		}

		public void ResetButtons()
		{
			ClearButtons();
			PrepareButtons();
		}
	}
}
