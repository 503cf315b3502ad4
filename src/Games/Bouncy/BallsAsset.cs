/*
 * Asset holding the ball prefabs set in the inspector; GetBall reads by zero-based index, and an
 * index outside the list throws.
 */
using System.Collections.Generic;
using UnityEngine;

namespace H.Games.Bouncy {
    [CreateAssetMenu(fileName = "BallsAsset.asset", menuName = "Dorrania/Basket/BallsAsset", order = 1)]
    public class BallsAsset : ScriptableObject {
        [SerializeField]
        private List<Ball> balls;

        public Ball GetBall(int idx) {
            return balls[idx];
        }
    }
}
