/*
 * Alternates baskets between left and right each time "BasketSpawn" fires. Each side's basket is
 * instantiated once and then reused by moving it to that side's start point and calling Show.
 * basketToSpawn and startPos hold the next side. "BasketResetParameters", also run in Awake, makes
 * the next spawn the left one.
 */
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy {
    public class BasketSpawnerController : MonoBehaviour {
        private UnityAction spawnBasket;
        private UnityAction resetParameters;

        public GameObject L_basket;
        public GameObject R_basket;
        public Transform L_startPos;
        public Transform R_startPos;

        // Internal parameters
        private GameObject basketToSpawn;
        private Vector2 startPos;

        private BasketBehaviours l_basket;
        private BasketBehaviours r_basket;

        private void Awake() {
            spawnBasket = new UnityAction(SpawnBasket);
            resetParameters = new UnityAction(ResetParameters);

            ResetParameters();
        }

        private void OnEnable() {
            EventManager.StartListening("BasketSpawn", spawnBasket);
            EventManager.StartListening("BasketResetParameters", resetParameters);
        }

        private void OnDisable() {
            EventManager.StopListening("BasketSpawn", spawnBasket);
            EventManager.StopListening("BasketResetParameters", resetParameters);
        }

        private void Start() {
        }

        private void SpawnBasket() {
            // After a reset the first call shows left and the next shows right, then left again;
            // startPos is rewritten at the start of each branch before Show reads it.
            if (basketToSpawn == L_basket) {
                // toggle parameters, so basket would be spawned on left side
                startPos = L_startPos.position;
                ShowLeft();
                basketToSpawn = R_basket;
                startPos = R_startPos.position;
            } else {
                // toggle parameters, so basket would be spawned on right side
                startPos = R_startPos.position;
                ShowRight();
                basketToSpawn = L_basket;
                startPos = L_startPos.position;
            }
        }

        private void ShowLeft() {
            // On first use the left basket is instantiated at startPos and returned without Show;
            // later calls move and show the cached one.
            if (l_basket == null) {
                l_basket = Spawn(L_basket);
                return;
            }

            Show(l_basket);
        }

        private void ShowRight() {
            // On first use the right basket is instantiated and then also passed to Show.
            if (r_basket == null) {
                r_basket = Spawn(R_basket);
            }

            Show(r_basket);
        }

        private BasketBehaviours Spawn(GameObject _basket) {
            GameObject basket = Instantiate(_basket, startPos, Quaternion.identity);
            // The prefab needs a BasketBehaviours component; if it lacks one the cached field
            // stays null and the next call instantiates again.
            return basket.GetComponent<BasketBehaviours>();
        }

        private void Show(BasketBehaviours _basket) {
            _basket.transform.position = startPos;
            _basket.Show();
        }

        private void ResetParameters() {
            basketToSpawn = L_basket;
            startPos = L_startPos.position;
        }
    }
}
