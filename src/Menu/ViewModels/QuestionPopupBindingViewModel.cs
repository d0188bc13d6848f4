/*
 * Binds a question popup: the controller calls InitializePopup through the action hooked in Awake,
 * which sets the message and shows the view, and the two buttons hand the answer back to the
 * controller.
 */
using Packages.M4u.Scripts.Rallenex;
using Menu.Controllers;

namespace Menu.ViewModels
{
    public class QuestionPopupBindingViewModel : OblanixViewModel<QuestionPopupController>
    {
        private readonly OblanixProp<string> _message = new();

        public string Message
        {
            get => _message.Value;
            set => _message.Value = value;
        }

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

        public void OnConfirmButtonClickEvent()
        {
            Controller.Confirm();
        }

        public void OnDenyButtonClickEvent()
        {
            Controller.Deny();
        }

        /// <summary>
        /// Skips base and does nothing, so a back press routed here has no effect.
        /// </summary>
        protected override void OnBackPressed()
        {
        }
    }
}
