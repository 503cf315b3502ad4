namespace H.Common.RetentionBonus
{
    /// <summary>
    /// What a claimed gift gave: a vanity item of a category, or cash.
    /// </summary>
    public class RecievedGift
    {
        public string giftId;
        public string giftCategory;

        public RecievedGift(string giftId, string giftCategory)
        {
            this.giftId = giftId;
            this.giftCategory = giftCategory;
        }
    }
}
