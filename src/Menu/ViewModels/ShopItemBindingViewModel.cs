/*
 * Binds one coin package entry in a shop list; a click asks the controller to buy it with its
 * type, coin amount and effect transform.
 */
using Packages.M4u.Scripts.Rallenex;
using Menu.Controllers;
using Models.Constants;
using UnityEngine;
using UnityEngine.UI;

namespace Menu.ViewModels
{
    public class ShopItemBindingViewModel : OblanixViewModel<ShopItemController>
    {
        private readonly OblanixProp<int> _coinAmount = new();
        private readonly OblanixProp<int> _cost = new();
        private readonly OblanixProp<Transform> _purchaseEffect = new();

        public int PackageId { get; set; }
        public PackageType PackageType { get; set; }

        public int CoinAmount
        {
            get => _coinAmount.Value;
            set => _coinAmount.Value = value;
        }

        public int Cost
        {
            get => _cost.Value;
            set => _cost.Value = value;
        }

        public Transform PurchaseEffect
        {
            get => _purchaseEffect.Value;
            set => _purchaseEffect.Value = value;
        }

        protected override void Awake()
        {
            // Set before base.Awake, so the flag is already in place while the base Awake runs.
            IsListView = true;
            base.Awake();
        }

        protected override void OnBackPressed()
        {
        }

        public void OnBuyPackageClickEvent()
        {
            // Unlike the chest entry, there is no purchased check here, and PackageId and Cost are
            // not sent.
            Controller.BuyPackage(PackageType, CoinAmount, PurchaseEffect);
        }
    }
}
