/*
 * Popup with one message and a confirm button. The controller passes the text through
 * InitializePopupAction, which sets it and shows the view, and confirming asks the controller to
 * close.
 */
using Menu.Controllers;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.ViewModels
{
    public class InfoPopupBindingViewModel: OblanixViewModel<InfoPopupController>
    {
        #region Binding Parameters

        private readonly OblanixProp<string> _message = new OblanixProp<string>();
        
        #endregion

        #region Constructor

        #endregion

        #region Binding Properties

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
            Controller.InitializePopupAction = InitializePopup;
        }

        private void InitializePopup(string message)
        {
            Message = message;
            IsShown = true;
        }
        
        #endregion

        #region Events

        public void OnConfirmButtonClickEvent()
        {
            Controller.ClosePopup();
        }
        
        /// <summary>
        /// Back presses do nothing, so confirm is the only way out.
        /// </summary>
        protected override void OnBackPressed()
        {
            
        }
        
        #endregion
    }
}
