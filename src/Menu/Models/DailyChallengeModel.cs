/*
 * Daily challenge model whose ToViewModel does nothing, leaving any given view model as it was.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;

namespace Menu.Models
{
    public class DailyChallengeModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
