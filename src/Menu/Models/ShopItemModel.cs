/*
 * Describes one coin package in the shop: its package type, coin amount and cost. ToViewModel
 * copies these, and Id as PackageId, into a ShopItemBindingViewModel. Unlike the chest model, Cost
 * is passed on as a number rather than formatted text.
 */
using Menu.Controllers;
using Models.Constants;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.Models
{
    public class ShopItemModel : ModelBase
    {
        #region properties

        public PackageType PackageType { get; set; }

        public int CoinAmount { get; set; }

        public int Cost { get; set; }

        #endregion

        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
            var shopItemViewModel = viewModel as ShopItemBindingViewModel;

            // The Unity bool check skips the copy when the view model is not a
            // ShopItemBindingViewModel.
            if (shopItemViewModel)
            {
                shopItemViewModel.PackageId = this.Id;
                shopItemViewModel.PackageType = this.PackageType;
                shopItemViewModel.CoinAmount = this.CoinAmount;
                shopItemViewModel.Cost = this.Cost;
            }
        }

        #endregion
    }
}
