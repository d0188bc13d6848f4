using System.Collections.Generic;
using Controllers;
using Menu.Controllers;
using Messaging.Hub.Providers;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.ViewModels
{
    /// <summary>
    /// Shop screen: coin packages and chest upgrades. Bound by both shop contexts; its back leads
    /// to the main menu, and the socials screen's back leads here.
    /// </summary>
    public class ShopBindingViewModel : OblanixViewModel<ShopController>
    {
        #region Binding Parameters

        private readonly OblanixProp<List<ShopItemBindingViewModel>> _packageList =
            new OblanixProp<List<ShopItemBindingViewModel>>(new List<ShopItemBindingViewModel>());

        private readonly OblanixProp<List<ShopChestItemBindingViewModel>> _chestList =
            new OblanixProp<List<ShopChestItemBindingViewModel>>(new List<ShopChestItemBindingViewModel>());

        #endregion

        #region Binding Properties

        public List<ShopItemBindingViewModel> PackageList
        {
            get => _packageList.Value;
            set => _packageList.Value = value;
        }

        public List<ShopChestItemBindingViewModel> ChestList
        {
            get => _chestList.Value;
            set => _chestList.Value = value;
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            base.Awake();
            Controller.OnIsShownChanged = OnIsShownChanged;
            // A bought chest sends "RefreshShop" to this type's name; the chests are rebuilt so
            // Purchased and Cost follow the saved chest level.
            SimpleMessaging.Instance.Register<string>(this, data =>
            {
                if (data != null && data.Command.Equals("RefreshShop"))
                {
                    Controller.InitializeChestsList(ChestList);
                }
            }, GetType().Name);
        }

        private void OnDestroy()
        {
            SimpleMessaging.Instance.UnRegister<string>(this);
        }

        private void OnIsShownChanged(bool isShown, object data)
        {
            if (!isShown) return;

            // Both lists are filled in place on every show.
            Controller.InitializePackagesList(PackageList);
            Controller.InitializeChestsList(ChestList);
        }

        protected override void OnBackPressed()
        {
            if (IsShown && !PopupController.Instance.IsAnyPopupShown)
                Controller.ShowView(typeof(MainMenuController), null);
        }

        #endregion

        #region Events

        public void OnSocialsButtonClickEvent()
        {
            Controller.ShowView(typeof(SocialsController), null);
        }

        public void OnCloseButtonClickEvent()
        {
            OnBackPressed();
        }

        #endregion
    }
}
