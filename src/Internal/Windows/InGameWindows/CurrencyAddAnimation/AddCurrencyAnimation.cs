/*
 * Play hands everything to one coroutine that runs through fixed phases, each timed with real-time
 * waits. It first dresses the prefab with the given icon, font and numbers, then grows the amount
 * in and fires the explosions one after another. It then waits for every thrown coin, fades out,
 * calls back and destroys the object. Each coin is tweened on its own and reports back through a
 * callback that raises landedCoins, the only state the tweens share with the coroutine. As
 * landedCoins is never reset and the object destroys itself, each instance plays once.
 */
using System.Collections;
using DG.Tweening;
using H.Common;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows.InGameWindows.CurrencyAddAnimation
{
    /// <summary>
    /// The "+N" reward: the amount pops up in the middle, explosions throw coins that fly to the
    /// counter, and the counter runs from the wallet's value to value+N as they land. Then it
    /// fades, calls back and destroys itself. It runs on unscaled time, since it can play over a
    /// paused game.
    /// </summary>
    public class AddCurrencyAnimation : MonoBehaviour
    {
        [SerializeField] private CurrencyAnimationParameters parameters;
        [SerializeField] private CanvasGroup content;
        [SerializeField] private CanvasGroup rotators;
        [SerializeField] private Text addedText;
        [SerializeField] private Text counterText;
        [SerializeField] private Image[] currencyIcons;
        [SerializeField] private CurrencyFlash counterFlash;
        [SerializeField] private ExplodeAnimation[] explosions;
        [SerializeField] private Image coinPrefab;
        /// <summary>
        /// Together with the explosions array this fixes the total coin count: three explosions at
        /// the default 5 give 15 coins, so the counter moves in 15 steps.
        /// </summary>
        [SerializeField] private int coinsPerExplosion = 5;

        /// <summary>
        /// Raised only by landing coins; the coroutine waits for it to reach the total before
        /// fading out.
        /// </summary>
        private int landedCoins;

        public void Play(AnimParams animParams)
        {
            StartCoroutine(Animate(animParams));
        }

        private IEnumerator Animate(AnimParams animParams)
        {
            foreach (Image icon in currencyIcons)
            {
                icon.sprite = animParams.currencyIcon;
            }

            // Without a font the prefab's own fonts stay; the true argument also reaches texts on
            // inactive children.
            if (animParams.font != null)
            {
                foreach (Text text in GetComponentsInChildren<Text>(true))
                {
                    text.font = animParams.font;
                }
            }

            addedText.text = "+" + animParams.addedAmount;
            counterText.text = animParams.currentCurrency.ToString();
            HCommon.Audio.PlaySFX(parameters.coinAwardClip);

            content.alpha = 0;
            content.DOFade(1, parameters.fadeInTime).SetUpdate(true);
            rotators.alpha = 0;
            rotators.DOFade(1, parameters.center.rotatorsFadeInTime).SetUpdate(true);
            addedText.transform.localScale = Vector3.one * parameters.center.text.startScale;
            addedText.transform.DOScale(Vector3.one, parameters.center.text.showTime).SetEase(parameters.center.text.ease).SetUpdate(true);
            // Explosions start only after the amount has grown in and held for the configured
            // delay.
            yield return new WaitForSecondsRealtime(parameters.center.text.showTime + parameters.center.text.afterShowDelay);

            // Counted before any coin lands, as every landing divides by it.
            int coins = explosions.Length * coinsPerExplosion;
            foreach (ExplodeAnimation explosion in explosions)
            {
                // A screen-pixel point within the configured fractions: on a 1080-wide screen a
                // range of 0.2 to 0.8 puts x between 216 and 864.
                Vector3 position = new Vector3(
                    Screen.width * Random.Range(parameters.explosion.positionPercentX.x, parameters.explosion.positionPercentX.y),
                    Screen.height * Random.Range(parameters.explosion.positionPercentY.x, parameters.explosion.positionPercentY.y));
                explosion.Explode(position, parameters);
                HCommon.Audio.PlaySFX(parameters.explodeCoinsClip);
                for (int i = 0; i < coinsPerExplosion; i++)
                {
                    ThrowCoin(position, () =>
                    {
                        // Each coin carries its share of the reward, so the last one lands on
                        // value+N exactly.
                        landedCoins++;
                        // The cast to long keeps the product from overflowing int, and integer
                        // division rounds down: with 100 held, 7 added and 10 coins, the third
                        // coin shows 100 + 21 / 10 = 102 and the tenth shows 107.
                        counterText.text = (animParams.currentCurrency + (long)animParams.addedAmount * landedCoins / coins).ToString();
                        counterFlash.OnCoinHit();
                        HCommon.Audio.PlaySFX(parameters.coinCollectClip);
                    });
                }

                // Coins of earlier explosions keep flying during this wait, so landings from
                // several explosions interleave.
                yield return new WaitForSecondsRealtime(parameters.explosion.explosionInterval);
            }

            yield return new WaitUntil(() => landedCoins >= coins);
            // Without coins the counter still has to show the reward.
            counterText.text = (animParams.currentCurrency + animParams.addedAmount).ToString();

            rotators.DOFade(0, parameters.center.rotatorsFadeOutTime).SetUpdate(true);
            content.DOFade(0, parameters.fadeOutTime).SetUpdate(true);
            // Waits out the longer of the two fades, so the callback and the destruction come
            // after both have finished.
            yield return new WaitForSecondsRealtime(Mathf.Max(parameters.fadeOutTime, parameters.center.rotatorsFadeOutTime));

            if (animParams.onAnimationEnd != null)
            {
                animParams.onAnimationEnd();
            }

            // By now every coin has landed and been destroyed, so none is cut off mid-flight.
            Destroy(gameObject);
        }

        /// <summary>
        /// A coin first scatters from the explosion, then flies to the counter.
        /// </summary>
        private void ThrowCoin(Vector3 from, TweenCallback onLanded)
        {
            CurrencyAnimationParameters.CoinsParameters coin = parameters.coins;
            Image image = Instantiate(coinPrefab, transform, false);
            image.transform.position = from;
            // The second leg is built only when the first ends, so it heads for wherever the
            // counter is at that moment; every tween is set to unscaled time, since a scaled one
            // would stand still at a time scale of zero.
            image.transform.DOMove(from + (Vector3)Random.insideUnitCircle * coin.maxDistance, coin.firstPathTime)
                .SetEase(coin.firstPathEase)
                .SetDelay(Random.Range(0, coin.firstPathMaxDelay))
                .SetUpdate(true)
                .OnComplete(() => image.transform.DOMove(counterText.transform.position, Random.Range(coin.secondPathMinTime, coin.secondPathMaxTime))
                    .SetDelay(Random.Range(0, coin.secondPathMaxDelay))
                    .SetUpdate(true)
                    .OnComplete(() =>
                    {
                        Destroy(image.gameObject);
                        onLanded();
                    }));
        }
    }
}
