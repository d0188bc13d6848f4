/*
 * Binds a rating popup with no data of its own: the controller's action shows it, and the confirm
 * and deny buttons hand the choice back to the controller.
 */
using Packages.M4u.Scripts.Rallenex;
using Menu.Controllers;
using UnityEngine;

namespace Menu.ViewModels
{
    public class RatingPopupBindingViewModel : OblanixViewModel<RatingPopupController>
    {
        protected override void Awake()
        {
            base.Awake();
            Controller.InitializePopupAction = InitializePopup;
        }
        private void InitializePopup()
        {
            IsShown = true;
        }

        /// <summary>
        /// Empty and skips base, so a back press has no effect here.
        /// </summary>
        protected override void OnBackPressed()
        {
        }

        public void OnConfirmButtonClickEvent()
        {
            Controller.Confirm();
        }

        public void OnDenyButtonClickEvent()
        {
            Controller.Deny();
        }
    }
}
