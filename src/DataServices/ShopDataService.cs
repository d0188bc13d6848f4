using System;
using System.Collections.Generic;
using System.Linq;
using Infrastructures;
using Menu.Models;
using Models.Constants;
using Utilities;

namespace DataServices
{
    /// <summary>
    /// The shop's coin packages and chest upgrades. Prices and coin amounts come from the market
    /// packages; capacity and per-word prize are fixed per chest level.
    /// </summary>
    public class ShopDataService : Singleton<ShopDataService>
    {
        #region fields

        /// <summary>
        /// Indexed by chest level; level 0 is the chest every player starts with.
        /// </summary>
        private static readonly int[] ChestCapacities = { 10, 15, 20, 30 };
        private static readonly int[] ChestEachWordPrizes = { 5, 8, 12, 15 };

        #endregion

        #region methods

        public IEnumerable<ShopItemModel> GetStoreItems()
        {
            return InitMarketBehavior.Instance.PackageDataSet.Packages
                .Where(x => x.PackageType <= PackageType.CoinPackage06)
                .Select(x => new ShopItemModel
                {
                    Id = (int)x.PackageType,
                    PackageType = x.PackageType,
                    CoinAmount = x.CoinAmount,
                    Cost = x.Price
                });
        }

        /// <summary>
        /// The chests to buy, levels 1 to 3.
        /// </summary>
        public IEnumerable<ShopChestItemModel> GetStoreChestItems()
        {
            return InitMarketBehavior.Instance.PackageDataSet.Packages
                .Where(x => x.PackageType >= PackageType.Chest01)
                .Select(x =>
                {
                    var level = x.PackageType - PackageType.Chest01 + 1;
                    return new ShopChestItemModel
                    {
                        Id = (int)x.PackageType,
                        PackageType = x.PackageType,
                        Level = level,
                        Capacity = ChestCapacities[level],
                        EachWordPrize = ChestEachWordPrizes[level],
                        Cost = x.Price,
                        PocketImage = (PocketsSprite)level
                    };
                });
        }

        public Enum GetChestType(int chestLevel)
        {
            return (PocketsSprite)chestLevel;
        }

        public int GetChestCapacity(int chestLevel)
        {
            return ChestCapacities[chestLevel];
        }

        public int GetChestEachWordPrize(int chestLevel)
        {
            return ChestEachWordPrizes[chestLevel];
        }

        #endregion
    }
}
