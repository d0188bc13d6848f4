/*
 * Error popup that shows a message and keeps a retry callback, both supplied by the controller
 * through InitializePopupAction. The retry button closes the popup and then runs that callback.
 */
using System;
using Menu.Controllers;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.ViewModels
{
    public class GetDataErrorPopupBindingViewModel : OblanixViewModel<GetDataErrorPopupController>
    {
        #region Binding Parameters

        private readonly OblanixProp<string> _message = new OblanixProp<string>();

        private Action _retryAction = null;

        #endregion

        #region Constructor

        #endregion

        #region Properties

        public string Message
        {
            get => _message.Value;
            set => _message.Value = value;
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            base.Awake();
            // The callback is cleared on wake, so retry does nothing until InitializePopup
            // supplies one.
            _retryAction = null;
            Controller.InitializePopupAction = InitializePopup;
        }

        private void InitializePopup(string message, Action retry)
        {
            Message = message;
            _retryAction = retry;
            IsShown = true;
        }

        /// <summary>
        /// Back presses are ignored, so only the two buttons close this popup.
        /// </summary>
        protected override void OnBackPressed()
        {
        }

        #endregion

        #region Events

        public void OnCloseButtonClickEvent()
        {
            Controller.ClosePopup();
        }

        public void OnRetryButtonClickEvent()
        {
            // The popup closes before the retry runs. With no callback stored, retry only closes.
            Controller.ClosePopup();
            _retryAction?.Invoke();
        }

        #endregion
    }
}
