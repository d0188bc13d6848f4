/*
 * Controller for one level entry in the list; it only sets both ControllerBase flags to false.
 */
using Controllers;
using Menu.ViewModels;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using Utilities;

namespace Menu.Controllers
{
    public class LevelItemController : ControllerBase
    {
        /// <summary>
        /// A level item is neither a single view nor a popup.
        /// </summary>
        protected internal override bool IsSingleView { get; set; }

        protected internal override bool IsPopup { get; set; }
    }
}
