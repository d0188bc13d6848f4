/*
 * Controller for the info popup. It passes PopupData.Data, the message text, to
 * InitializePopupAction, and it closes itself by its controller type.
 */
using System;
using Contracts;
using Controllers;
using Models;

namespace Menu.Controllers
{
    public class InfoPopupController : ControllerBase, IPopupController
    {
        protected internal override bool IsPopup { get; set; } = true;

        protected internal override bool IsSingleView { get; set; }

        public Action<string> InitializePopupAction { get; set; }

        /// <summary>
        /// A null popupData gives the subscriber a null string.
        /// </summary>
        public void InitializePopup(PopupData popupData)
        {
            InitializePopupAction?.Invoke(popupData?.Data);
        }

        /// <summary>
        /// The popup is closed through PopupController, keyed by this controller's type.
        /// </summary>
        public void ClosePopup()
        {
            PopupController.Instance.ClosePopup(GetType());
        }
    }
}
