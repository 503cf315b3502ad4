/*
 * Holds the cross-promotion settings as a config asset: whether promotion is on, the promoted
 * game, the backfill games, and switches for the slide-in animation, the idle shake animation and
 * the red button. The promoted game and the backfill list are returned as the objects themselves,
 * so changes made through them reach the config.
 */
using System.Collections.Generic;
using H.Framework.Config;
using UnityEngine;

namespace H.Framework.CrossPromo
{
    [CreateAssetMenu(fileName = "CrossPromoConfig.asset", menuName = "Dorrania/Config/CrossPromoConfig")]
    public class CrossPromoConfig : AbstractConfig
    {
        [SerializeField] bool isCrossPromoEnabled;
        /// <summary>
        /// This starts as an empty PromoGame rather than null, so IsIconSet and IsResultSet can be
        /// called on a fresh asset and both return false, because its URLs are still null.
        /// </summary>
        [SerializeField] PromoGame promotedGame = new PromoGame();
        [SerializeField] List<PromoGame> backfillPromoGames = new List<PromoGame>();
        [SerializeField] bool animationSlideInEnabled;
        [SerializeField] bool animationIdleShakeEnabled;
        [SerializeField] bool redButtonEnabled;

        public bool IsCrossPromoEnabled
        {
            get
            {
                return isCrossPromoEnabled;
            }
        }

        public PromoGame PromotedGame
        {
            get
            {
                return promotedGame;
            }
        }

        /// <summary>
        /// Games promoted instead when the promoted game is the current one.
        /// </summary>
        public List<PromoGame> BackfillPromoGames
        {
            get
            {
                return backfillPromoGames;
            }
        }

        public bool AnimationSlieInEnabled
        {
            get
            {
                return animationSlideInEnabled;
            }
        }

        public bool AnimationIdleShakeEnable
        {
            get
            {
                return animationIdleShakeEnabled;
            }
        }

        public bool RedButtonEnabled
        {
            get
            {
                return redButtonEnabled;
            }
        }
    }
}
