/*
 * Shows the saved profile's display name in upper case, using the current culture, in the attached
 * Text. Awake subscribes to OnMovingToForeground on the nearest parent Window, so the label needs
 * one above it and is refreshed each time that window comes forward. If loading the profile
 * throws, an error is logged and the text keeps its last value.
 */
using System;
using System.Globalization;
using H.Common;
using H.Framework.Config;
using H.Framework.PlayerSave;
using H.Framework.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(Text))]
    public class PlayerNicknameLabel : MonoBehaviour
    {
        void Awake()
        {
            Window windowOwner = GetComponentInParent<Window>();
            windowOwner.OnMovingToForeground += OnShow;
        }

        private void OnShow()
        {
            try
            {
                PlayerProfileSave profile = HCommon.Save.GetProfile();
                SetDisplayName(profile.displayName);
            }
            catch (Exception)
            {
                Debug.LogError("Cant load player profile");
            }
        }

        private void SetDisplayName(string displayName)
        {
            Text nameLabel = GetComponent<Text>();
            nameLabel.text = displayName.ToUpper(CultureInfo.CurrentCulture);
        }
    }
}
