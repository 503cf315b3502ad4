using System;

namespace H.Framework.RetentionBonus
{
    /// <summary>
    /// A gift that is a vanity item of the given category.
    /// </summary>
    [Serializable]
    public class RetentionBonusItem : RetentionBonusItemBase
    {
        public string itemCategory;
    }
}
