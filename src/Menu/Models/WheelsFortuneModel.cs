/*
 * Wheel-of-fortune model with an empty ToViewModel, so the supplied view model stays as it was.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;

namespace Menu.Models
{
    public class WheelsFortuneModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
