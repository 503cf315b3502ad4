/*
 * Game wallet save that adds owned cosmetic items, grouped by category, to the base currency
 * wallet and persists through HCommon.Save. Currency changes made by the base class reach storage
 * because SaveLocally is overridden here. Merging runs the base ledger merge first, then unions
 * owned items per category, so an item owned in either save stays owned.
 */
using H.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using H.Common.Analytics;
using H.Internal;

namespace H.Framework.PlayerSave
{
    [Serializable]
    [CreateAssetMenu(fileName = "GameWallet.asset", menuName = "Dorrania/Save/GameWallet")]
    public class PlayerGameWalletSave : BaseWallet
    {
        [SerializeField]
        private List<VanityItemsCategory> vanityItemsInCategoriesPossesion = new List<VanityItemsCategory>();

        /// <summary>
        /// Another name for the base currencyAmount; the setter is private, so code outside this
        /// class changes the amount through the base methods.
        /// </summary>
        public long GameCurrency
        {
            get
            {
                return currencyAmount;
            }
            private set
            {
                currencyAmount = value;
            }
        }

        public List<VanityItemsCategory> VanityItemsInCategoriesPossetion
        {
            get
            {
                return vanityItemsInCategoriesPossesion;
            }

            private set
            {
                vanityItemsInCategoriesPossesion = value;
            }
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so callers that change it change the save.
        /// Returns null when the category is unknown.
        /// </summary>
        public List<string> GetVanityItems(string category)
        {
            foreach (var vanityItems in vanityItemsInCategoriesPossesion)
            {
                if (vanityItems.Category == category)
                {
                    return vanityItems.VanityItemsIds;
                }
            }

            return null;
        }

        public List<string> AddVanityItem(string category, string itemId)
        {
            List<string> vanityItems = GetVanityItems(category);

            // A new category returns here, before the SaveLocally call below.
            if (vanityItems == null)
            {
                VanityItemsCategory newCategory = new VanityItemsCategory { Category = category, VanityItemsIds = new List<string>() };
                newCategory.VanityItemsIds.Add(itemId);
                vanityItemsInCategoriesPossesion.Add(newCategory);

                return newCategory.VanityItemsIds;
            }

            // Adding an item already owned leaves the list unchanged but still saves.
            if (!vanityItems.Contains(itemId))
            {
                vanityItems.Add(itemId);
            }

            SaveLocally();

            return vanityItems;
        }

        #region TO_TRANSFORM

        public override bool IsLocal
        {
            get
            {
                return false;
            }
        }

        public override void MergeSave(AbstractSaveData mergeWith)
        {
            base.MergeSave(mergeWith);

            PlayerGameWalletSave wallet = mergeWith as PlayerGameWalletSave;

            // Uses the same longer-list-as-target rule as the base merge, with ties going to the
            // other save. If mergeWith is not a PlayerGameWalletSave, the cast yields null and the
            // Count access throws.
            if (wallet.vanityItemsInCategoriesPossesion.Count >= vanityItemsInCategoriesPossesion.Count)
            {
                MergeVanityItemsInPossesion(wallet.vanityItemsInCategoriesPossesion, vanityItemsInCategoriesPossesion);
            }
            else
            {
                MergeVanityItemsInPossesion(vanityItemsInCategoriesPossesion, wallet.vanityItemsInCategoriesPossesion);
            }
        }

        public override void SaveLocally()
        {
            HCommon.Save.SaveWallet(this, true);
        }
        
        /// <summary>
        /// A category that only the merge list has is added too, so an item bought on either
        /// device stays owned.
        /// </summary>
        private void MergeVanityItemsInPossesion(List<VanityItemsCategory> baseItems, List<VanityItemsCategory> mergeItems)
        {
            // Example: base {hats:[a]} and merge {hats:[b], shoes:[c]}. shoes is appended as the
            // merge save's own object, then hats gains b, giving {hats:[a,b], shoes:[c]}.
            baseItems.AddRange(mergeItems.FindAll(x => !baseItems.Exists(y => y.Category == x.Category)));
            foreach (VanityItemsCategory vanityItems in baseItems)
            {
                VanityItemsCategory mergeCategory = mergeItems.Find(x => x.Category == vanityItems.Category);

                if (mergeCategory != null)
                {
                    foreach (var mergeItem in mergeCategory.VanityItemsIds)
                    {
                        if (!vanityItems.VanityItemsIds.Contains(mergeItem))
                        {
                            vanityItems.VanityItemsIds.Add(mergeItem);
                        }
                    }
                }
            }

            // As with the base ledger, the field ends up pointing at the target list, which may be
            // the other save's.
            vanityItemsInCategoriesPossesion = baseItems;
        }
        #endregion
    }

    /// <summary>
    /// One category name with the ids owned in it; the setters are internal, so only this assembly
    /// can replace either.
    /// </summary>
    [Serializable]
    public class VanityItemsCategory
    {
        [SerializeField]
        private List<string> vanityItemsIds = new List<string>();
        [SerializeField]
        private string category = string.Empty;

        public List<string> VanityItemsIds
        {
            get
            {
                return vanityItemsIds;
            }

            internal set
            {
                vanityItemsIds = value;
            }
        }

        public string Category
        {
            get
            {
                return category;
            }

            internal set
            {
                category = value;
            }
        }
    }
}
