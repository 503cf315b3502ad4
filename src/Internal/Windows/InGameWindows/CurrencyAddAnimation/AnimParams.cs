using UnityEngine;
using UnityEngine.Events;

namespace H.Internal.Windows.InGameWindows.CurrencyAddAnimation
{
    /// <summary>
    /// What one reward animation shows: the wallet's value before the reward, so the counter can
    /// run up from it, and the amount added.
    /// </summary>
    public class AnimParams
    {
        public readonly Sprite currencyIcon;
        public readonly long currentCurrency;
        public readonly int addedAmount;
        public readonly Font font;
        public readonly UnityAction onAnimationEnd;

        public AnimParams(Sprite currencyIcon, long currentCurrency, int addedAmount, Font font, UnityAction onAnimationEnd)
        {
            this.currencyIcon = currencyIcon;
            this.currentCurrency = currentCurrency;
            this.addedAmount = addedAmount;
            this.font = font;
            this.onAnimationEnd = onAnimationEnd;
        }
    }
}
