/*
 * Pulses an Image: each coin hit raises a stored alpha, which fades every frame and sets both the
 * image's opacity and its scale.
 */
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows.InGameWindows.CurrencyAddAnimation
{
    [RequireComponent(typeof(Image))]
    public class CurrencyFlash : MonoBehaviour
    {
        private Image image;
        private float alpha;

        [SerializeField]
        private float alphaOverTime = 1;

        [SerializeField]
        private float coinHitAlpha = 0.5f;

        public float Alpha
        {
            get
            {
                return alpha;
            }
            set
            {
                // Kept between 0 and 2, so repeated hits cap the scale at double size.
                alpha = Mathf.Clamp(value, 0, 2f);
            }
        }

        private void Awake()
        {
            image = GetComponent<Image>();
        }

        private void Update()
        {
            // At the default rate of 1 per second, a maximum value of 2 fades to zero in two
            // seconds.
            Alpha -= alphaOverTime * Time.deltaTime;

            Color color = image.color;
            color.a = Alpha;
            image.color = color;

            //scale(max x2)
            float scale = Alpha;
            // At zero alpha the image shrinks to nothing; the two-argument constructor also sets z
            // to 0.
            transform.localScale = new Vector3(scale, scale);
        }

        public void OnCoinHit()
        {
            Alpha += coinHitAlpha;
        }
    }
}
