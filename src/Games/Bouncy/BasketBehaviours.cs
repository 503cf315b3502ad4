using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.Bouncy
{
    /// <summary>
    /// One side's basket. The spawner keeps it and shows it again at the spawn point after a score
    /// has hidden it; game over destroys it, so the spawner makes a new one on the next spawn.
    /// Only a shown basket listens, so each event reaches the basket that was just scored in.
    /// </summary>
    public class BasketBehaviours : MonoBehaviour
    {
        [SerializeField] private float scaleTime = 0.25f;
        [SerializeField] private ParticleSystem destroyParticle;

        private UnityAction hide;
        private UnityAction damaged;
        private UnityAction destroyBasket;
        private UnityAction emitDestroyParticle;
        private Vector3 scale;

        private void Awake()
        {
            hide = Hide;
            damaged = Damaged;
            destroyBasket = DestroyBasket;
            emitDestroyParticle = EmitDestroyParticle;
            scale = transform.localScale;
        }

        private void OnEnable()
        {
            EventManager.StartListening("BasketHide", hide);
            EventManager.StartListening("BasketDamaged", damaged);
            EventManager.StartListening("BasketDestroy", destroyBasket);
            EventManager.StartListening("EmitDestroyBasketParticle", emitDestroyParticle);
        }

        private void OnDisable()
        {
            EventManager.StopListening("BasketHide", hide);
            EventManager.StopListening("BasketDamaged", damaged);
            EventManager.StopListening("BasketDestroy", destroyBasket);
            EventManager.StopListening("EmitDestroyBasketParticle", emitDestroyParticle);
        }

        /// <summary>
        /// Grows from nothing where the spawner placed it; a hide still running is stopped, so it
        /// can't put the shown basket away.
        /// </summary>
        public void Show()
        {
            transform.DOKill();
            gameObject.SetActive(true);
            transform.localScale = Vector3.zero;
            transform.DOScale(scale, scaleTime);
        }

        private void Hide()
        {
            transform.DOScale(Vector3.zero, scaleTime).OnComplete(() => gameObject.SetActive(false));
        }

        /// <summary>
        /// A shot on fire breaks the basket: it is gone at once instead of shrinking.
        /// </summary>
        private void Damaged()
        {
            transform.DOKill();
            gameObject.SetActive(false);
        }

        /// <summary>
        /// The burst is a copy left where the basket stood, as the basket itself is gone in the
        /// same frame.
        /// </summary>
        private void EmitDestroyParticle()
        {
            Instantiate(destroyParticle, transform.position, Quaternion.identity).Play();
        }

        private void DestroyBasket()
        {
            Destroy(gameObject);
        }
    }
}
