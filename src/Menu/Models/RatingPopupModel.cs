/*
 * Model for the rating popup. ToViewModel is implemented with an empty body, so the popup's view
 * model receives no values from this model.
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
    public class RatingPopupModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
