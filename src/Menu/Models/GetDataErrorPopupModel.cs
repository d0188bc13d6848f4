/*
 * Model for the data-loading error popup. Its ToViewModel override is empty and leaves the
 * supplied view model untouched.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Menu.Models
{
    public class GetDataErrorPopupModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
