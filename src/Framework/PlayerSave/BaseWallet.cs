/*
 * Tracks a saved currency balance and the per-device and purchase ledgers it can be rebuilt from.
 * Each non-purchase change goes through UpdateCurrency. That method adjusts the balance, raises
 * OnCurrencyUpdate, adds the amount to this device's ledger entry and to the gameplay counter,
 * then calls SaveLocally. SaveLocally is empty here and persists only in subclasses that override
 * it. Purchases enter through AddIAPCurrency and are recorded separately through
 * RecordIAPTransactionData. MergeSave and RefreshWallet recompute the balance as the sum of both
 * ledgers.
 */
using H.Common;
using H.Common.Analytics;
using H.Internal;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

using Random = UnityEngine.Random;

namespace H.Framework.PlayerSave
{
    [System.Serializable]
    public class BaseWallet : AbstractSaveData
    {
        /// <summary>
        /// Not serialized; holds the net change since the last ResetCurrencyOnGameplayStart,
        /// purchases included.
        /// </summary>
        private long currencySinceGameplayStart;

        [SerializeField]
        [HideInInspector]
        internal long currencyAmount;
        [SerializeField]
        protected List<TransactionData> transactionsData = new List<TransactionData>();
        [SerializeField]
        protected List<IAPTransactionData> iapTransactionsData = new List<IAPTransactionData>();

        public UnityAction<long> OnCurrencyUpdate;

        public long AddCurrency(long amount)
        {
            return UpdateCurrency(amount, true);
        }

        /// <summary>
        /// Skips the per-device ledger; purchases reach a ledger only through
        /// RecordIAPTransactionData, which merges and refreshes sum.
        /// </summary>
        public long AddIAPCurrency(long amount)
        {
            return UpdateCurrency(amount, false);
        }
        
        /// <summary>
        /// The amount is not checked against the balance, so the total can go below zero.
        /// </summary>
        public long RemoveCurrency(long amount)
        {
            return UpdateCurrency(-amount, true);
        }
		
		internal long GetCurrencySinceGameplayStart()
        {
            return currencySinceGameplayStart;
        }

        internal void ResetCurrencyOnGameplayStart()
        {
            currencySinceGameplayStart = 0;
        }

        protected long UpdateCurrency(long amount, bool recordTransaction = true)
        {
            // The balance changes before listeners are told, so OnCurrencyUpdate receives the new
            // total.
            currencyAmount += amount;
            
            if (OnCurrencyUpdate != null)
            {
                OnCurrencyUpdate(currencyAmount);
            }

            if (recordTransaction)
            {
                RecordTransactionData(amount);
            }
            
            currencySinceGameplayStart += amount;
            SaveLocally();

            return currencyAmount;
        }

        /// <summary>
        /// Unlike UpdateCurrency, this records nothing, leaves the gameplay counter alone and does
        /// not save.
        /// </summary>
        protected long SetCurrency(long amount)
        {
            currencyAmount = amount;

            if (OnCurrencyUpdate != null)
            {
                OnCurrencyUpdate(currencyAmount);
            }

            return currencyAmount;
        }
        public List<TransactionData> TransactionsData
        {
            get { return transactionsData; }
            set { transactionsData = value; }
        }

        public List<IAPTransactionData> IAPTransactionsData
        {
            get { return iapTransactionsData; }
            set { iapTransactionsData = value; }
        }

        #region IAP

        /// <summary>
        /// Keeps one entry per device id, holding the running sum of every amount recorded from
        /// that device; a new device gets a fresh entry.
        /// </summary>
        public void RecordTransactionData(long transactionValue)
        {
            string deviceID = DeviceDataHelper.AppDeviceID;
            TransactionData foundData = transactionsData.Find(x => x.DeviceID == deviceID);

            if (foundData == null)
            {
                foundData = new TransactionData(deviceID, transactionValue);
                transactionsData.Add(foundData);
            }
            else
            {
                foundData.Balance += transactionValue;
            }
        }

        public void RecordIAPTransactionData(string recieptID, long transactionValue)
        {
            iapTransactionsData.Add(new IAPTransactionData(recieptID, transactionValue));
        }
        #endregion

        #region TO TRANSFORM
        public override bool IsLocal
        {
            get
            {
                return false;
            }
        }

        
        /// <summary>
        /// mergeWith must be a BaseWallet; otherwise the as cast yields null and the first Count
        /// access throws. For each ledger, the longer list becomes the merge target, with ties
        /// going to the other save. Example: local device A has Transactions 3 and Balance 50; the
        /// other save's A has 5 and 80, plus a device B with 20. A takes the other save's entry and
        /// B is added, so the non-purchase total is 100, and the IAP total is added to that.
        /// </summary>
        public override void MergeSave(AbstractSaveData mergeWith)
        {
            currencyAmount = 0;
            long otherTransactionValue = 0;
            long iapTransactionValue = 0;

            BaseWallet wallet = mergeWith as BaseWallet;

            if (wallet.IAPTransactionsData.Count >= IAPTransactionsData.Count)
            {
                iapTransactionValue = GetIAPTotalValue(wallet.IAPTransactionsData, IAPTransactionsData);
            }
            else
            {
                iapTransactionValue = GetIAPTotalValue(IAPTransactionsData, wallet.IAPTransactionsData);
            }

            if (wallet.TransactionsData.Count >= TransactionsData.Count)
            {
                otherTransactionValue = GetOtherTotalValue(wallet.TransactionsData, TransactionsData);
            }
            else
            {
                otherTransactionValue = GetOtherTotalValue(TransactionsData, wallet.TransactionsData);
            }

            currencyAmount = otherTransactionValue + iapTransactionValue;
        }

        public virtual void RefreshWallet()
        {
            // Rebuilds the balance from this save's ledgers alone, raising OnCurrencyUpdate
            // without saving.
            long otherVal = GetOtherTotalValue(TransactionsData);
            long iapVal = GetIAPTotalValue(IAPTransactionsData);

            SetCurrency(otherVal + iapVal);
        }

        private long GetOtherTotalValue(List<TransactionData> transactions)
        {
            long result = 0;

            foreach (var transaction in transactions)
            {
                result += transaction.Balance;
            }

            return result;
        }

        private long GetIAPTotalValue(List<IAPTransactionData> iapTransactions)
        {
            long result = 0;

            foreach (var transaction in iapTransactions)
            {
                result += transaction.buyAmount;
            }

            return result;
        }

        private long GetOtherTotalValue(List<TransactionData> mergeTo, List<TransactionData> mergeFrom)
        {
            long result = 0;

            foreach (var transaction in mergeFrom)
            {
                int index = mergeTo.FindIndex(x => x.DeviceID == transaction.DeviceID);

                if (index >= 0)
                {
                    // Per device, the entry with more Transactions wins; on a tie the target's
                    // entry stays.
                    if (mergeTo[index].Transactions < transaction.Transactions)
                    {
                        mergeTo[index] = transaction;
                    }
                }
                else
                {
                    mergeTo.Add(transaction);
                }
            }

            foreach (var transaction in mergeTo)
            {
                result += transaction.Balance;
            }

            // The wallet's ledger becomes the target list itself, which may be the other save's
            // list object.
            transactionsData = mergeTo;
            return result;
        }

        private long GetIAPTotalValue(List<IAPTransactionData> mergeTo, List<IAPTransactionData> mergeFrom)
        {
            long result = 0;
            foreach (var transaction in mergeFrom)
            {
                // Contains relies on IAPTransactionData equality, so entries equal to one already
                // present are not added again.
                if (!mergeTo.Contains(transaction))
                {
                    mergeTo.Add(transaction);
                }
            }

            foreach (var transaction in mergeTo)
            {
                result += transaction.buyAmount;
            }

            // Unlike the other ledger, this stores a new list holding the merged entries.
            iapTransactionsData = new List<IAPTransactionData>(mergeTo);
            return result;
        }
        
        #region  OBSELETE
        public override void SaveLocally()
        {
        }
        #endregion

        #endregion
    }
}
