/*
 * On collision with an object tagged "Tag1" it raises "BoardTouched", which sets
 * ComboPointsController's board flag, and plays the board bounce sound.
 */
using UnityEngine;

namespace H.Games.Bouncy {
    public class BoardController : MonoBehaviour {
        private void OnCollisionEnter2D(Collision2D coll) {
            if (coll.gameObject.CompareTag("Tag1")) {
                EventManager.TriggerEvent("BoardTouched");
                SoundsController.Instance.PlayBoardBounce();
            }
        }
    }
}
