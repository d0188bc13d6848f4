using System;
using Contracts;
using Controllers;
using Models;
using UnityEngine;

namespace Menu.Controllers
{
    public class ExitPopupController : ControllerBase, IPopupController
    {
        /// <summary>
        /// This is a popup, not a single view.
        /// </summary>
        protected internal override bool IsPopup { get; set; } = true;

        protected internal override bool IsSingleView { get; set; }

        /// <summary>
        /// Invoked with no arguments each time the popup is initialized; PopupData is ignored.
        /// </summary>
        public Action InitializePopupAction { get; set; }

        /// <summary>
        /// Application.Quit is ignored in the Unity editor and only closes built players.
        /// </summary>
        public void ExitGame()
        {
            Application.Quit();
        }

        /// <summary>
        /// The popup closes itself by its own controller type through PopupController.
        /// </summary>
        public void ClosePopup()
        {
            PopupController.Instance.ClosePopup(GetType());
        }

        public void InitializePopup(PopupData popupData)
        {
            InitializePopupAction?.Invoke();
        }
    }
}
