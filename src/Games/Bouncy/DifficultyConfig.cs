/*
 * Holds difficulty tuning values in a config asset made from the editor's Create menu. Each
 * serialized field can be edited in the Inspector and is exposed only through a read-only
 * property, so gameplay code can read the values but not change them.
 */
using H.Framework.Config;
using UnityEngine;

namespace H.Games.Bouncy
{
    [CreateAssetMenu(fileName = "BasketDifficultyConfig.asset", menuName = "Dorrania/Basket/DifficultyConfig")]
    public class DifficultyConfig : AbstractConfig
    {
        /// <summary>
        /// These initializers only seed newly created assets; values stored in an existing asset
        /// replace them.
        /// </summary>
        [SerializeField] private float starsSpawnTime = 5f;
        [SerializeField] private int comboCountToFire = 3;
        [SerializeField] private float minDelayToScore = 1.75f;
        [SerializeField] private float maxDelayToScore = 6f;
        [SerializeField] private float extraMinDelayByRatio = 0.5f;
        [SerializeField] private float changeDelayFactor = 0.05f;

        public float StarsSpawnTime => starsSpawnTime;
        public int ComboCountToFire => comboCountToFire;
        public float MinDelayToScore => minDelayToScore;
        public float MaxDelayToScore => maxDelayToScore;
        public float ExtraMinDelayByRatio => extraMinDelayByRatio;
        public float ChangeDelayFactor => changeDelayFactor;
    }
}
