using System;
using UnityEngine;

namespace H.Framework.PlayerSave
{
    /// <summary>
    /// The running total of one device's currency changes, with how many changes made it; a merge
    /// keeps the entry with more changes.
    /// </summary>
    [Serializable]
    public class TransactionData
    {
        [SerializeField] string deviceID;
        [SerializeField] long balance;
        [SerializeField] int transactions;

        public TransactionData(string deviceId, long balance)
        {
            this.deviceID = deviceId;
            this.balance = balance;
            this.transactions = 1;
        }

        public string DeviceID
        {
            get
            {
                return deviceID;
            }
        }

        public long Balance
        {
            get
            {
                return balance;
            }
            set
            {
                balance = value;
                transactions++;
            }
        }

        public int Transactions
        {
            get
            {
                return transactions;
            }
        }
    }
}
