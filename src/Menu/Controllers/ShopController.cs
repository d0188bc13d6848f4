/*
 * Fills the shop screen's two lists from ShopDataService. InitializePackagesList turns the store
 * items into ShopItemBindingViewModel entries, and InitializeChestsList turns the chest items into
 * ShopChestItemBindingViewModel entries. Both go through the ToViewModels extension, with this
 * controller's gameObject passed along. The screen is flagged as a single view, not a popup.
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
    public class ShopController : ControllerBase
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
