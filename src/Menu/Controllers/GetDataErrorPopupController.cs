/*
 * Controller for the data-error popup. On initialization it passes the popup's text and its retry
 * action (FirstAction) to whatever subscribed to InitializePopupAction. It closes itself by its
 * controller type.
 */
using System;
using Contracts;
using Controllers;
using Models;

namespace Menu.Controllers
{
    public class GetDataErrorPopupController : ControllerBase, IPopupController
    {
        protected internal override bool IsPopup { get; set; } = true;

        protected internal override bool IsSingleView { get; set; }

        public Action<string, Action> InitializePopupAction { get; set; }

        /// <summary>
        /// If popupData is null, both arguments passed to the action are null instead of throwing.
        /// </summary>
        public void InitializePopup(PopupData popupData)
        {
            InitializePopupAction?.Invoke(popupData?.Data, popupData?.FirstAction);
        }

        /// <summary>
        /// The popup is closed by this controller's runtime type.
        /// </summary>
        public void ClosePopup()
        {
            PopupController.Instance.ClosePopup(GetType());
        }
    }
}
