/*
 * Keeps exactly one ball instance as a child. It builds the saved selected ball on enable and
 * rebuilds it when a vanity item in the "Ball" category is clicked. Ball ids are 1-based against
 * the zero-based list in BallsAsset.
 */
using H.Common;
using H.Framework.Utils;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy {
    public class BallSkinController : Singleton<BallSkinController> {
        private Ball currentBall;
        [SerializeField]
        private BallsAsset balls;

        private void OnEnable() {
            HCommon.Windows.OnVanityItemButtonClick += OnBallClicked;
            ChangeBallSkin(HCommon.Save.GetGameSave<BasketSaveData>().GetSelectedBallId);
        }
        private void OnDisable() {
            HCommon.Windows.OnVanityItemButtonClick -= OnBallClicked;
        }

        private void OnBallClicked(string cat, string id) {
            if (cat.Equals("Ball")) {
                // int.Parse throws if the clicked item's id is not a number.
                ChangeBallSkin(int.Parse(id));
            }
        }

        private void ChangeBallSkin(int id) {
            foreach (Transform child in transform) {
                // Destroy takes effect at the end of the frame, so the old ball still exists
                // briefly beside the new one.
                Destroy(child.gameObject);
            }

            // Id 1 maps to list index 0.
            currentBall = Instantiate(balls.GetBall(id - 1), transform);
        }

        public Ball GetCurrentBall() {
            return currentBall;
        }
    }
}
