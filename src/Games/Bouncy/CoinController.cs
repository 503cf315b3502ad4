using UnityEngine;

namespace H.Games.Bouncy
{
    /// <summary>
    /// The coin that CoinSpawner drops: the ball collects it by touching it, for one soft currency.
    /// </summary>
    public class CoinController : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.CompareTag("Tag1"))
            {
                EventManager.TriggerEvent("CoinTouched");
                PlayerSaveController.Instance.AddCurrency(1);
                SoundsController.Instance.CollectStar();
                Destroy(gameObject);
            }
        }
    }
}
