/*
 * Shows one of three background objects and keeps the SpriteRenderers of the shown one so they can
 * be tinted. The background comes from the saved selection at Start and from vanity item clicks in
 * the Background category. The SetFire event halves each sprite's RGB over one second, and
 * ResetCombo or GameOver doubles it back. The isDark flag lets each direction run only when the
 * other ran last, so halvings and doublings alternate. Changing background from a click also
 * switches the music through SoundsController.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using H.Common;
using UnityEngine;

namespace H.Games.Bouncy
{
    public class BGswitcher : MonoBehaviour
    {
        /// <summary>
        /// Indices 0, 1 and 2 are the stadium, city and beach backgrounds, so at least three
        /// entries are needed.
        /// </summary>
        public GameObject[] backGrounds;
        /// <summary>
        /// True between a Darken and the next Lighten. It stops a second halving in a row, or a
        /// doubling of colours that were never halved.
        /// </summary>
        bool isDark;
        List<SpriteRenderer> currentBgSprites = new List<SpriteRenderer>();
        /// <summary>
        /// Each subscription here is undone in OnDisable, so a disabled switcher receives no
        /// events.
        /// </summary>
        private void OnEnable()
        {
            HCommon.Windows.OnVanityItemButtonClick += OnItemClicked;
            EventManager.StartListening("SetFire", Darken);
            EventManager.StartListening("ResetCombo", Lighten);
            EventManager.StartListening("GameOver", Lighten);
        }

        void Lighten()
        {
            if (!isDark)
                return;

            isDark = false;
            for (int i = 0; i < currentBgSprites.Count; i++)
            {
                SpriteRenderer current = currentBgSprites[i];
                // Doubling the channels undoes the halving in Darken, so it relies on the colours
                // having been halved first; a darkening still running is finished before.
                current.DOKill(true);
                // Example: a red channel of 0.8 halved to 0.4 by Darken returns here to 0.8 over
                // one second. Alpha is kept as it is.
                current.DOColor(new Color(current.color.r * 2, current.color.g * 2, current.color.b * 2, current.color.a), 1);
            }
        }

        void Darken()
        {
            if (isDark)
                return;

            isDark = true;
            for (int i = 0; i < currentBgSprites.Count; i++)
            {
                SpriteRenderer current = currentBgSprites[i];
                // The target is taken from the current colour; for example, a white sprite fades
                // to 0.5 grey in each channel over one second.
                current.DOColor(new Color(current.color.r / 2, current.color.g / 2, current.color.b / 2, current.color.a), 1);
            }
        }

        void OnDisable()
        {
            HCommon.Windows.OnVanityItemButtonClick -= OnItemClicked;

            EventManager.StopListening("SetFire", Darken);
            EventManager.StopListening("ResetCombo", Lighten);
            EventManager.StopListening("GameOver", Lighten);
        }

        void Start()
        {
            string selectedBgId = HCommon.Save.GetGameSave<BasketSaveData>().GetSelectedBgId;
            SetBackground(selectedBgId);
        }

        /// <summary>
        /// Clicks in any other category are ignored; only Background items change the scene and its
        /// music.
        /// </summary>
        void OnItemClicked(string cat, string id)
        {
            if (cat.Equals("Background"))
            {
                SetBackground(id);
                SoundsController.Instance.ChangebackgroundMusic(id);
            }
        }

        void SetBackground(string id)
        {
            // The shown background is lit again before it is left, so Lighten doubles only colours
            // that were halved.
            Lighten();
            // An unknown id leaves the current background shown and the sprite list unchanged.
            if (id.Equals("stadium"))
            {
                Stadium();
            }
            else if (id.Equals("city"))
            {
                City();
            }
            else if (id.Equals("beach"))
            {
                Beach();
            }
        }

        public void Stadium()
        {
            backGrounds[0].SetActive(true);
            backGrounds[1].SetActive(false);
            backGrounds[2].SetActive(false);
            // The list holds the shown background's sprites only.
            currentBgSprites.Clear();
            // The background is activated before its sprites are collected because
            // GetComponentsInChildren without includeInactive skips inactive children.
            currentBgSprites.AddRange(backGrounds[0].GetComponentsInChildren<SpriteRenderer>());
        }

        public void City()
        {
            backGrounds[0].SetActive(false);
            backGrounds[1].SetActive(true);
            backGrounds[2].SetActive(false);
            currentBgSprites.Clear();
            currentBgSprites.AddRange(backGrounds[1].GetComponentsInChildren<SpriteRenderer>());
        }

        public void Beach()
        {
            backGrounds[0].SetActive(false);
            backGrounds[1].SetActive(false);
            backGrounds[2].SetActive(true);
            currentBgSprites.Clear();
            currentBgSprites.AddRange(backGrounds[2].GetComponentsInChildren<SpriteRenderer>());
        }
    }
}
