/*
 * Plays a one-shot burst: a flash image scales up and fades out, while every smoke-cloud Image
 * under smokeCloudsParent spins to a random angle, drifts, grows and fades. Awake hides the object
 * and records the starting colours of the flash and clouds. Each Explode call moves the object,
 * restores those colours and scales, and starts new DOTween tweens driven by a
 * CurrencyAnimationParameters asset.
 */
using System.Collections.Generic;
using System.Linq;
using H.Common.Utils;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace H.Internal.Windows.InGameWindows.CurrencyAddAnimation
{
    public class ExplodeAnimation : MonoBehaviour
    {
        public Image flashImage;
        public Transform smokeCloudsParent;

        private List<Image> smokeClouds;
        private Color flashColor;
        private Dictionary<Image, Color> cloudColors;
        
        void Awake()
        {
            // Zero scale hides the burst until the first Explode sets the scale to one.
            transform.localScale = Vector3.zero;
            // Passing true also collects inactive children, so every cloud under the parent takes
            // part.
            smokeClouds = smokeCloudsParent.GetComponentsInChildren<Image>(true).ToList();
            // Each burst fades these to clear, so the next one starts again from them.
            flashColor = flashImage.color;
            cloudColors = smokeClouds.ToDictionary(cloud => cloud, cloud => cloud.color);
        }

        public void Explode(Vector3 position, CurrencyAnimationParameters parameters)
        {
            transform.localScale = Vector3.one;
            transform.position = position;

            AnimateFlashImage(parameters);

            foreach (var smokeCloud in smokeClouds)
            {
                AnimateSmokeCloud(parameters, smokeCloud);
            }
        }

        private void AnimateFlashImage(CurrencyAnimationParameters parameters)
        {
            ScaleFlashFrom0(parameters);
            HideFlashAfterDelay(parameters);
        }

        private void ScaleFlashFrom0(CurrencyAnimationParameters parameters)
        {
            // Reset to zero on each burst, then tweened up. For example, flashScale 2 over
            // flashScaleTime 0.1 reaches twice normal size in 0.1 seconds.
            flashImage.rectTransform.localScale = Vector3.zero;
            flashImage.rectTransform.DOScale(
                Vector3.one * parameters.explosion.flash.flashScale,
                parameters.explosion.flash.flashScaleTime
            );
        }

        private void HideFlashAfterDelay(CurrencyAnimationParameters parameters)
        {
            flashImage.color = flashColor;
            // The fade to clear begins only after flashColorOutTime, so the flash is briefly
            // visible at full colour.
            flashImage.DOColor(Color.clear, parameters.explosion.flash.flashClearTime)
                .SetDelay(parameters.explosion.flash.flashColorOutTime);
        }

        private void AnimateSmokeCloud(CurrencyAnimationParameters parameters, Image smokeCloud)
        {
            // Each cloud starts at the explosion centre before it drifts away.
            smokeCloud.rectTransform.position = transform.position;
            smokeCloud.color = cloudColors[smokeCloud];
            SetRandomRotation(smokeCloud);
            MoveInRandomDirection(parameters, smokeCloud);

            AnimateScaleFrom0(parameters, smokeCloud);
            HideCloudAfterDelay(parameters, smokeCloud);
        }

        private static void SetRandomRotation(Image smokeCloud)
        {
            smokeCloud.rectTransform.eulerAngles = new Vector3(0, 0, Random.Range(0, 360));
        }

        private void MoveInRandomDirection(CurrencyAnimationParameters parameters, Image smokeCloud)
        {
            smokeCloud.rectTransform.DOMove(
                RandomPositionAround(parameters.explosion.smoke.maxShift),
                parameters.explosion.smoke.shiftTime
            ).SetDelay(parameters.explosion.smoke.delay);
        }

        private Vector3 RandomPositionAround(float distance)
        {
            // Random.insideUnitCircle is a point within radius 1 in the XY plane. Scaling it by
            // distance gives, for example, an offset of up to 2 units when maxShift is 2.
            return transform.position + (Vector3)Random.insideUnitCircle * distance;
        }

        private static void AnimateScaleFrom0(CurrencyAnimationParameters parameters, Image smokeCloud)
        {
            smokeCloud.rectTransform.localScale = Vector3.zero;
            // The final scale is chosen per cloud, so clouds in one burst end at different sizes.
            Vector3 endScale = Vector3.one * Random.Range(
                parameters.explosion.smoke.endMinScale,
                parameters.explosion.smoke.endMaxScale
            );
            
            smokeCloud.rectTransform.DOScale(endScale, parameters.explosion.smoke.scaleTime)
                .SetEase(parameters.explosion.smoke.scaleEase)
                .SetDelay(parameters.explosion.smoke.delay);
        }

        private static void HideCloudAfterDelay(CurrencyAnimationParameters parameters, Image smokeCloud)
        {
            // The random delay is drawn per cloud, so the clouds fade out at different times.
            smokeCloud.DOColor(Color.clear, parameters.explosion.smoke.disappearTime)
                .SetEase(parameters.explosion.smoke.disappearEase)
                .SetDelay(Random.Range(parameters.explosion.smoke.disappearMinDelay, parameters.explosion.smoke.disappearMaxDelay));
        }
    }
}
