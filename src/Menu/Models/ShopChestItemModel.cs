/*
 * Describes one chest package in the shop and fills a ShopChestItemBindingViewModel from it.
 * Besides copying its fields, and its Id as PackageId, ToViewModel compares the saved ChestLevel
 * with this chest's Level. That comparison decides both the purchased flag and the cost label.
 */
using Models.Constants;
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Menu.Models
{
    public class ShopChestItemModel : ModelBase
    {
        #region properties

        public PackageType PackageType { get; set; }

        public int Level { get; set; }

        public int Capacity { get; set; }

        public int EachWordPrize { get; set; }

        public int Cost { get; set; }

        public PocketsSprite PocketImage { get; set; }

        #endregion

        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
            var chestItemViewModel = viewModel as ShopChestItemBindingViewModel;

            if (chestItemViewModel)
            {
                chestItemViewModel.PackageId = this.Id;
                chestItemViewModel.PackageType = this.PackageType;
                chestItemViewModel.Level = this.Level;
                chestItemViewModel.Capacity = this.Capacity;
                chestItemViewModel.EachWordPrize = this.EachWordPrize;
                // A chest counts as purchased when its Level is at or below the saved ChestLevel.
                // With ChestLevel 2, chests of level 1 and 2 show as purchased and a level 3 chest
                // shows its price. The label is then either a fixed purchased text, or Cost
                // formatted with N0 group separators plus a currency word. For example, 15000
                // becomes "15,000" in a culture that groups digits with commas.
                chestItemViewModel.Purchased = Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel >= Level;
                chestItemViewModel.Cost = Singleton<GameManager>.Instance.PlayerSaveData.ChestLevel >= Level ? 
                    "خریداری شده" : $"{this.Cost:N0} تومان";
                chestItemViewModel.PocketImage = this.PocketImage;
            }
        }

        #endregion
    }
}
