/*
 * Controller for the chapters screen; it adds no behaviour of its own and only sets the
 * ControllerBase flags.
 */
using Controllers;
using Menu.ViewModels;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using Utilities;

namespace Menu.Controllers
{
    public class ChaptersController : ControllerBase
    {
        /// <summary>
        /// The chapters screen is marked as a single view.
        /// </summary>
        protected internal override bool IsSingleView { get; set; } = true;

        /// <summary>
        /// It is not marked as a popup.
        /// </summary>
        protected internal override bool IsPopup { get; set; }
    }
}
