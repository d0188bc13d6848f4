/*
 * Controller for a yes/no question popup. InitializePopup passes the question text to
 * InitializePopupAction and stores the popup's first and second actions. Confirm runs the first
 * action and Deny runs the second, and both then close the popup. InitializePopup must run before
 * Confirm or Deny for them to have actions to call.
 */
using System;
using Contracts;
using Controllers;
using Models;

namespace Menu.Controllers
{
    public class QuestionPopupController : ControllerBase, IPopupController
    {
        protected internal override bool IsPopup { get; set; } = true;

        protected internal override bool IsSingleView { get; set; }

        /// <summary>
        /// Receives PopupData.Data, the question text, or null when popupData is null.
        /// </summary>
        public Action<string> InitializePopupAction { get; set; }
        
        /// <summary>
        /// Run on Confirm; it is replaced each time InitializePopup runs.
        /// </summary>
        public Action FirstAction { get; set; }

        /// <summary>
        /// Run on Deny; it is replaced each time InitializePopup runs.
        /// </summary>
        public Action SecondAction { get; set; }

        public void InitializePopup(PopupData popupData)
        {
            InitializePopupAction?.Invoke(popupData?.Data);
            // A null popupData clears both actions, so Confirm and Deny then only close the popup.
            FirstAction = popupData?.FirstAction;
            SecondAction = popupData?.SecondAction;
        }

        /// <summary>
        /// Private, so the popup closes only through Confirm or Deny.
        /// </summary>
        private void ClosePopup()
        {
            PopupController.Instance.ClosePopup(GetType());
        }

        public void Confirm()
        {
            // The action runs before the popup closes.
            FirstAction?.Invoke();

            ClosePopup();
        }
        
        public void Deny()
        {
            // As with Confirm, the action runs first and the popup closes after it.
            SecondAction?.Invoke();

            ClosePopup();
        }
    }
}
