/*
 * Binds one chest entry in a shop list. The owner fills the level, capacity, prize, cost and
 * pocket type. Setting PocketImage looks up the matching sprite and feeds it to PocketsImage,
 * which starts as the placeholder set in Awake. A click asks the controller to buy the chest
 * unless Purchased is already set.
 */
using Packages.M4u.Scripts.Rallenex;
using Infrastructure;
using Menu.Controllers;
using Models.Constants;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

namespace Menu.ViewModels
{
    public class ShopChestItemBindingViewModel : OblanixViewModel<ShopChestItemController>
    {
        private readonly OblanixProp<int> _level = new();
        private readonly OblanixProp<int> _capacity = new();
        private readonly OblanixProp<int> _eachWordPrize = new();
        private PocketsSprite _pocketImage;
        private readonly OblanixProp<Sprite> _pocketsImage = new();
        private readonly OblanixProp<string> _cost = new();
        private readonly OblanixProp<Animator> _purchaseEffect = new();

        public int PackageId { get; set; }
        public PackageType PackageType { get; set; }

        public bool Purchased { get; set; }
        public int Level
        {
            get => _level.Value;
            set => _level.Value = value;
        }

        public int Capacity
        {
            get => _capacity.Value;
            set => _capacity.Value = value;
        }

        public int EachWordPrize
        {
            get => _eachWordPrize.Value;
            set => _eachWordPrize.Value = value;
        }

        public PocketsSprite PocketImage
        {
            get => _pocketImage;
            set
            {
                _pocketImage = value;

                // The sprite arrives through the callback, so PocketsImage keeps its previous
                // sprite (the placeholder from Awake at first) until the callback runs.
                OblanixResource.Sprites.GetByEnum(_pocketImage, string.Empty, result =>
                {
                    PocketsImage = result;
                });
            }
        }

        public Sprite PocketsImage
        {
            get => _pocketsImage.Value;
            set => _pocketsImage.Value = value;
        }

        public string Cost
        {
            get => _cost.Value;
            set => _cost.Value = value;
        }

        public Animator PurchaseEffect
        {
            get => _purchaseEffect.Value;
            set => _purchaseEffect.Value = value;
        }

        protected override void Awake()
        {
            // Both values are set before base.Awake, so they are already in place while the base
            // Awake runs.
            IsListView = true;
            PocketsImage = GameManager.Instance.NoImageSprite;
            base.Awake();
        }

        protected override void OnBackPressed()
        {
        }

        public void OnBuyChestClickEvent()
        {
            // PackageId and Cost are not sent; the controller gets only the type, the level and
            // the effect animator.
            if(!Purchased)
                Controller.BuyChest(PackageType, Level, PurchaseEffect);
        }
    }
}
