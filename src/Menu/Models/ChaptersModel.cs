/*
 * Model for the chapters screen. Its ToViewModel is empty, so any view model passed in is left
 * unchanged.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;

namespace Menu.Models
{
    public class ChaptersModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
