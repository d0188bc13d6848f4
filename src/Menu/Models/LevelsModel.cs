/*
 * Levels screen model with an empty ToViewModel, so the view model it receives stays unchanged.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;

namespace Menu.Models
{
    public class LevelsModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
