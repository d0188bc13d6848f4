/*
 * Settings popup model with an empty ToViewModel, so the view model passed in is not modified.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;

namespace Menu.Models
{
    public class SettingsPopupModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
