/*
 * Shows a hard-currency amount: the text starts at "0", and each update animates it toward the new
 * value and punches the icon's scale, skipping the punch while the icon is still tweening so
 * punches don't stack.
 */
using DG.Tweening;
using H.Framework.Windows.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace H.Internal.Windows
{
    public class HardCurrencyView : MonoBehaviour
    {

        [SerializeField] private Image icon;
        [SerializeField] private Text field;
        [SerializeField] private float animationTime;
        [SerializeField] private float punchForce = 0.25f;

        void Start()
        {
            field.text = "0";
        }

        void OnHardCurrencyUpdate(long currencyValue)
        {
            field.AnimateNumericValue(currencyValue, animationTime);
            if (!DOTween.IsTweening(icon.transform))
            {
                icon.transform.DOPunchScale(Vector3.one * punchForce, animationTime);
            }
        }
    }
}
