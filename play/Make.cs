/*
 * Helpers that create GameObjects the way scene or prefab files hold them: a named object under a
 * parent, given its active state, then its components. Object and Add are the base steps; Button,
 * Text and View build on them, and the scene builders use all of them. Boot creates the
 * GameManager root with one child per service component. Prefabs registers a factory for each
 * "GameObjects/pre_NAME" path, so loading that path builds the popup in code.
 */
using System.Collections.Generic;
using System.Linq;
using Controllers;
using DataServices;
using Infrastructure;
using Infrastructures;
using Menu.Contexts;
using Menu.Controllers;
using Menu.ViewModels;
using OblanixComponents;
using ScriptableObjects;
using UnityEngine;
using Utilities;

namespace Play
{
    /// <summary>
    /// Builds objects as a scene or prefab holds them, and the boot scene with the popup prefabs.
    /// </summary>
    internal static class Make
    {
        #region helpers

        internal static GameObject Object(Transform parent, string name, bool active = true)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            // The active state is set before Add puts any component on the object. A component
            // added to an object created inactive therefore does not run Awake or OnEnable until
            // the object is activated.
            go.SetActive(active);
            return go;
        }

        internal static T Add<T>(Transform parent, string name, bool active = true) where T : Component
        {
            return Object(parent, name, active).AddComponent<T>();
        }

        /// <summary>A button with a label child and an Animator (taken by the scripts that animate buttons).</summary>
        internal static OblanixButton Button(Transform parent, string name, bool active = true)
        {
            // The label child is named after the button plus "Label": "ChestButton" gets
            // "ChestButtonLabel". GameplayScene relies on this child when it looks for a button's
            // text.
            var button = Add<OblanixButton>(parent, name, active);
            button.gameObject.AddComponent<Animator>();
            Add<OblanixText>(button.transform, name + "Label");
            return button;
        }

        internal static OblanixText Text(Transform parent, string name)
        {
            return Add<OblanixText>(parent, name);
        }

        /// <summary>A view: its context, view model and controller on one object.</summary>
        internal static Transform View<TContext, TViewModel, TController>(string name)
            where TContext : Component where TViewModel : ViewModelBase where TController : ControllerBase
        {
            // The view is a parentless root object. Components are added in the order context,
            // view model, controller; on an active object each AddComponent runs that component's
            // Awake at once, so the context wakes before the other two exist.
            var go = new GameObject(name);
            go.AddComponent<TContext>();
            go.AddComponent<TViewModel>();
            go.AddComponent<TController>();
            return go.transform;
        }

        #endregion

        #region boot scene

        /// <summary>
        /// GameManager and the services a scene carries, kept across scenes under its root; its
        /// first start loads scn_Menu.
        /// </summary>
        internal static void Boot()
        {
            // Every service below becomes a child of this root, each named after its own type.
            var manager = new GameObject(nameof(GameManager)).AddComponent<GameManager>();
            manager.NoImageSprite = OblanixResource.Sprites.spr_NoImage;
            var root = manager.transform;
            // The object is active, so the component's Awake has already run when the Advertises
            // dataset is assigned; the dataset is only there from Start on. The same applies to
            // the Packages dataset on the next line.
            Add<AdvertiseController>(root, nameof(AdvertiseController)).AdvertisesDataset =
                Resources.Load<AdvertisesDataSet>("Advertises");
            Add<InitMarketBehavior>(root, nameof(InitMarketBehavior)).PackageDataSet = Resources.Load<PackageDataSet>("Packages");
            Add<ToastController>(root, nameof(ToastController));
            Add<PopupController>(root, nameof(PopupController));
            Add<ResourceManager>(root, nameof(ResourceManager));
            Add<TimeController>(root, nameof(TimeController));
            Add<OblanixSoundManager>(root, nameof(OblanixSoundManager));
            Add<GameDataService>(root, nameof(GameDataService));
            Add<CoinDataService>(root, nameof(CoinDataService));
            Add<ShopDataService>(root, nameof(ShopDataService));
            Add<DailyChallengeDataService>(root, nameof(DailyChallengeDataService));
            Add<PurchaseController>(root, nameof(PurchaseController));
            Add<GooglePlayController>(root, nameof(GooglePlayController));
            Add<SetFPS>(root, nameof(SetFPS));
        }

        #endregion

        #region prefabs

        /// <summary>The GameObjects/pre_* prefabs of OblanixResource.</summary>
        internal static void Prefabs()
        {
            // Six popups have their own context, view model and controller types.
            Popup<ExitPopupBindingContext, ExitPopupBindingViewModel, ExitPopupController>("ExitPopup");
            Popup<GetDataErrorPopupBindingContext, GetDataErrorPopupBindingViewModel, GetDataErrorPopupController>("GetDataErrorPopup");
            Popup<InfoPopupBindingContext, InfoPopupBindingViewModel, InfoPopupController>("InfoPopup");
            Popup<QuestionPopupBindingContext, QuestionPopupBindingViewModel, QuestionPopupController>("QuestionPopup");
            Popup<RatingPopupBindingContext, RatingPopupBindingViewModel, RatingPopupController>("RatingPopup");
            Popup<SettingsPopupBindingContext, SettingsPopupBindingViewModel, SettingsPopupController>("SettingsPopup");
            // These twelve names all share the tutorial popup types and differ only in their path
            // and object name.
            foreach (var name in new[]
                     {
                         "FirstLoginPopup", "WelcomePopup", "TutorialChest", "TutorialChestOpen", "TutorialDailyGameplay",
                         "TutorialDailyMenu", "TutorialExtraCoin", "TutorialMultipleHint", "TutorialSelectiveHint",
                         "TutorialSimpleHint", "TutorialStep1", "TutorialStep2"
                     })
            {
                Popup<TutorialPopupBindingContext, TutorialPopupBindingViewModel, TutorialPopupController>(name);
            }

            // Nothing opens these and no controller of theirs exists: plain objects.
            foreach (var name in new[] { "CoinsEffect", "GooglePopup", "InvitePopup", "EnterInvitationPopup" })
            {
                // Each loop pass has its own name variable, so each lambda builds an object with
                // its own name, not the last one in the array.
                Resources.RegisterPrefab("GameObjects/pre_" + name, () => new GameObject(name));
            }
        }

        private static void Popup<TContext, TViewModel, TController>(string name)
            where TContext : Component where TViewModel : ViewModelBase where TController : ControllerBase
        {
            // The path gets the "pre_" prefix but the object is named without it: "ExitPopup" is
            // registered at "GameObjects/pre_ExitPopup" and builds a view named "ExitPopup".
            Resources.RegisterPrefab("GameObjects/pre_" + name, () => View<TContext, TViewModel, TController>(name).gameObject);
        }

        #endregion
    }
}
