/*
 * Fills the list views of the alternative shop screen, with the same two methods as
 * ShopController. Store items from ShopDataService become ShopItemBindingViewModel entries, and
 * chest items become ShopChestItemBindingViewModel entries, both via ToViewModels with this
 * gameObject. It is flagged as a single view and not a popup.
 */
using System.Collections.Generic;
using DataServices;
using JetBrains.Annotations;
using Menu.Models;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using Firebase;
using Menu.ViewModels;
using Utilities;

namespace Menu.Controllers
{
    public class ShopNewController : ControllerBase
    {
        #region methods

        protected internal override bool IsSingleView { [UsedImplicitly] get; set; } = true;
        protected internal override bool IsPopup { get; set; }

        public void InitializePackagesList(List<ShopItemBindingViewModel> packages)
        {
            Singleton<ShopDataService>.Instance.GetStoreItems().ToViewModels(packages, gameObject, typeof(ShopItemBindingViewModel));
        }

        public void InitializeChestsList(List<ShopChestItemBindingViewModel> chests)
        {
            Singleton<ShopDataService>.Instance.GetStoreChestItems().ToViewModels(chests, gameObject, typeof(ShopChestItemBindingViewModel));
        }

        #endregion
    }
}
