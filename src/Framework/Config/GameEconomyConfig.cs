/*
 * Economy settings asset for a game: wallet save data, vanity shops, soft-currency shop items and
 * icon, a Facebook login bonus and a gift icon. Its remote update differs from the base class.
 * Instead of overwriting the asset from JSON, it parses the JSON into a throwaway instance and
 * copies across only vanity item prices.
 */
using System.Collections.Generic;
using H.Framework.PlayerSave;
using UnityEngine;

namespace H.Framework.Config
{
    [CreateAssetMenu(fileName = "GameEconomyConfig.asset", menuName = "Dorrania/Config/GameEconomyConfig")]
    public class GameEconomyConfig : AbstractConfig
    {
        [SerializeField] PlayerGameWalletSave gameWalletSave;

        [SerializeField] List<VanityShop> vanityShopLists = new List<VanityShop>();                
        [SerializeField] List<SoftCurrencyShopItem> softCurrencyShopItems = new List<SoftCurrencyShopItem>();        
        [SerializeField] Sprite softCurrencyIcon;
        [SerializeField] int facebookLoginCurrencyBonus;
        [SerializeField] Sprite giftIcon;

        public PlayerGameWalletSave GameWalletSave
        {
            get
            {
                return gameWalletSave;
            }
        }

        public List<SoftCurrencyShopItem> SoftCurrencyShopIntems
        {
            get
            {
                return softCurrencyShopItems;
            }
        }

        public Sprite SoftCurrencyIcon
        {
            get
            {
                return softCurrencyIcon;
            }
        }

        public List<VanityShop> VanityShop
        {
            get
            {
                return vanityShopLists;
            }
        }

        public int FacebookLoginCurrencyBonus
        {
            get
            {
                return facebookLoginCurrencyBonus;
            }
        }

        public Sprite GiftIcon
        {
            get
            {
                return giftIcon;
            }
        }

        /// <summary>
        /// A missing soft-currency icon is what marks soft currency as disabled.
        /// </summary>
        public bool IsSoftCurrencyDisabled
        {
            get
            {
                return SoftCurrencyIcon == null;
            }
        }

        /// <summary>
        /// Matches shops by ItemsCategory and items by ID, and copies only Price. Shops or items
        /// missing from the JSON keep their prices, and those found only in the JSON are not added.
        /// E.g. a local item A priced 100 becomes 80 when the JSON's shop of the same category
        /// lists A at 80.
        /// </summary>
        public override void ApplyConfig(string configString)
        {            
            GameEconomyConfig config = ScriptableObject.CreateInstance(typeof (GameEconomyConfig)) as GameEconomyConfig;
            JsonUtility.FromJsonOverwrite(configString, config);

            // Search for changes
            foreach (VanityShop vanityShop in vanityShopLists)
            {
                VanityShop resultShopList = config.VanityShop.Find(x => x.ItemsCategory == vanityShop.ItemsCategory);
                if (resultShopList == null) continue;

                foreach (VanityShopItem shopItem in vanityShop.VanityItemsShopList)
                {
                    VanityShopItem resultShopItem = resultShopList.VanityItemsShopList.Find(x => x.ID == shopItem.ID);
                    if (resultShopItem == null) continue;
                    shopItem.Price = resultShopItem.Price;
                }                
            }
            // The temporary instance is destroyed once its prices are copied.
            Destroy(config);
        }
    }
}
