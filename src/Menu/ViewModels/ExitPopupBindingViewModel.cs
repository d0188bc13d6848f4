/*
 * View model for the exit confirmation popup. The controller calls InitializePopupAction to make
 * it visible, and its buttons and the back press hand control back to the controller to quit or
 * close.
 */
using Menu.Controllers;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.ViewModels
{
    public class ExitPopupBindingViewModel : OblanixViewModel<ExitPopupController>
    {
        #region Constructor

        #endregion

        #region Methods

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
        /// Back closes the popup, the same as the close button.
        /// </summary>
        protected override void OnBackPressed()
        {
            Controller.ClosePopup();
        }

        #endregion
        
        #region Events

        public void OnExitButtonClickEvent()
        {
            Controller.ExitGame();
        }

        public void OnClosePopupClickEvent()
        {
            Controller.ClosePopup();
        }

        #endregion
    }
}
