using System;

namespace H.Framework.RetentionBonus
{
    /// <summary>
    /// A gift that is a vanity item of the given category; with the id "cashID" it is cash and
    /// has no category.
    /// </summary>
    [Serializable]
    public class RetentionBonusItem : RetentionBonusItemBase
    {
        public string itemCategory;
    }
}
