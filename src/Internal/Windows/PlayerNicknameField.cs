/*
 * Lets the player edit their display name in an InputField. Awake caps input at 30 characters,
 * filters each typed character, and registers OnShow so the field is refilled from the saved
 * profile whenever its window moves to the foreground. A finished edit that is not blank renames
 * the profile, refreshes leaderboard info and saves; a blank one restores the text captured when
 * the focused field was clicked. OnDestroy removes the validator and the listener unless the game
 * is quitting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using H.Common;
using H.Framework.PlayerSave;
using H.Framework.Windows;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    [RequireComponent(typeof(InputField))]
    public class PlayerNicknameField : MonoBehaviour, IPointerClickHandler
    {
        private string startingValue;
        private InputField inputField;
        /// <summary>
        /// Characters allowed besides letters and digits.
        /// </summary>
        private List<char> permittedChars = new List<char>
        {
            ' ',
            '-',
            '_',
        };

        private void Awake()
        {
            inputField = GetComponent<InputField>();
            inputField.characterLimit = 30;
            inputField.onValidateInput += OnValidateCharacter;

            HInternal.Windows.AddListenerOnMovingForeground(OnShow, gameObject);
        }

        private char OnValidateCharacter(string input, int charIndex, char addedChar)
        {
            if (char.IsLetterOrDigit(addedChar) || permittedChars.Contains(addedChar))
            {
                return addedChar;
            }

            // Returning char 0 makes the InputField drop the typed character, so "a#b" can only be
            // typed as "ab".
            return (char) 0;
        }

        private void OnShow()
        {
            try
            {
                PlayerProfileSave profile = HCommon.Save.GetProfile();
                inputField.text = profile.displayName;
            }
            catch (Exception e)
            {
                LogPlayerProfileError(e.Message);
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // startingValue is captured only on a click while the field is focused; it is what a
            // blank edit restores.
            if (inputField.isFocused)
            {
                startingValue = inputField.text;
            }
        }

        public void OnFinishEdit(string value)
        {
            try
            {
                // A name of only whitespace counts as blank: "   " trims to empty and the earlier
                // text comes back.
                if (IsInsertCorrectName(inputField.text))
                {
                    PlayerProfileSave profile = HCommon.Save.GetProfile();
                    profile.ChangeName(value);
                    HCommon.Leaderboards.UpdateLeaderboardInfo();

                    // The first accepted name also marks the profile as signed in before it is
                    // saved.
                    if (!profile.isSignedIn)
                    {
                        profile.isSignedIn = true;
                    }

                    HCommon.Save.SaveProfile(profile, false);
                }
                else
                {
                    inputField.text = startingValue;
                }
            }
            catch (Exception e)
            {
                LogPlayerProfileError(e.Message);
            }
        }

        private bool IsInsertCorrectName(string value)
        {
            return !string.IsNullOrEmpty(value.Trim());
        }

        /// <summary>
        /// Public form of the blank check, reading the field's current text.
        /// </summary>
        public bool IsInsertCorrectName()
        {
            return !string.IsNullOrEmpty(inputField.text.Trim());
        }
        
        private void LogPlayerProfileError(string exceptionMessage)
        {
            Debug.LogError("Cant load player profile\n" + exceptionMessage);
        }

        private void OnDestroy()
        {
            // During quit the unsubscriptions are skipped.
            if (GameController.IsQuitting)
            {
                return;
            }

            if (inputField != null)
            {
                inputField.onValidateInput -= OnValidateCharacter;
            }

            HInternal.Windows.RemoveListenerOnMovingForeground(OnShow, gameObject);
        }
    }
}
