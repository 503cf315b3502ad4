using System;
using UnityEngine;

namespace H.Framework.PlayerSave
{
    /// <summary>
    /// The currency that one store receipt bought; two records of the same receipt are equal, so
    /// a merge counts a purchase once.
    /// </summary>
    [Serializable]
    public class IAPTransactionData
    {
        [SerializeField] string receiptID;
        public long buyAmount;

        public IAPTransactionData(string receiptId, long amount)
        {
            this.receiptID = receiptId;
            this.buyAmount = amount;
        }

        public override bool Equals(object obj)
        {
            IAPTransactionData other = obj as IAPTransactionData;
            return other != null && other.receiptID == receiptID;
        }

        public override int GetHashCode()
        {
            return receiptID == null ? 0 : receiptID.GetHashCode();
        }
    }
}
