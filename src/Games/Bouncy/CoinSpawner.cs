/*
 * Spawns coins at random points on screen while spawning is on and the game timer is counting
 * down. A countdown set from the difficulty's StarsSpawnTime runs out, a coin prefab is placed in
 * bounds taken from the camera and scaled by percentageLimit, and the countdown restarts.
 * TimeToNextCoin is read fresh on every reset, so a difficulty change applies from the next coin.
 */
using UnityEngine;

namespace H.Games.Bouncy {
    public class CoinSpawner : MonoBehaviour {
        public static CoinSpawner Instance;

        public float TimeToNextCoin {
            get => PlayerSaveController.Instance.GetDifficulty.StarsSpawnTime;
        }

        public GameObject coinPrefab;
        public Camera mainCamera;
        public float percentageLimit;

        private float timer;
        private bool startSpwaning;

        private float spawnX;
        private float spawnY;
        private Vector2 horizontalLimits;
        private Vector2 verticalLimits;

        private void Awake() {
            Instance = this;
        }

        private void Start() {
            mainCamera = mainCamera.GetComponent<Camera>();
            timer = TimeToNextCoin;
            DefineBounds();
        }
        
        void Update() {
            if (!GameTimer.Instance.IsCountingDown()) {
                // Stop spawning if game is paused
                return;
            }

            if (startSpwaning) {
                // The timer only drops in the else branch, so a coin appears on the frame after it
                // reaches zero, and there is never more than one coin per frame.
                if (timer <= 0) {
                    SpawnCoin();
                } else {
                    timer -= Time.deltaTime;
                }
            }
        }

        private void DefineBounds() {
            // Bounds are taken once in Start: x runs over ± the right screen edge, y from minus
            // the top edge to the world y at 75% of screen height, e.g. a centred orthographic
            // camera of size 5 gives (-5, 2.5).
            float rightBoundary = mainCamera.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
            horizontalLimits = new Vector2(-rightBoundary, rightBoundary);
            verticalLimits = new Vector2(-mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height)).y, mainCamera.ScreenToWorldPoint(new Vector2(0, Screen.height * 0.75f)).y);
        }

        private void RandomPosition() {
            spawnX = Random.Range(horizontalLimits.x, horizontalLimits.y) * percentageLimit;
            // y uses twice the factor, e.g. percentageLimit 0.4 with the bounds above gives y in
            // (-4, 2) and x within ±0.4 of the edge.
            spawnY = Random.Range(verticalLimits.x, verticalLimits.y) * percentageLimit * 2;
        }

        private void SpawnCoin() {
            timer = TimeToNextCoin;
            RandomPosition();
            Instantiate(coinPrefab, new Vector2(spawnX, spawnY), Quaternion.identity);
        }

        public void StartSpawningCoins() {
            // Resets the countdown so the first coin waits a full interval after starting.
            timer = TimeToNextCoin;
            startSpwaning = true; 
        }

        public void StopSpawningCoins() {
            startSpwaning = false;
        }
    }
}
