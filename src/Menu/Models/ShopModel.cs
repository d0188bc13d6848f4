/*
 * Model for the shop screen. Its ToViewModel is empty and leaves the given view model unchanged.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;

namespace Menu.Models
{
    public class ShopModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
