/*
 * Model for the tutorial popup. Its ToViewModel is empty; the popup's text and number arrive
 * through PopupData in TutorialPopupController instead.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Menu.Models
{
    public class TutorialPopupModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
