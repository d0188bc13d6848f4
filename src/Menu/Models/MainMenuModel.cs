/*
 * Model for the main menu screen. Its ToViewModel override contains no code and changes nothing on
 * the view model passed to it.
 */
using Menu.Controllers;
using Infrastructure;
using Utilities;
using Menu.ViewModels;
using JetBrains.Annotations;
using Packages.M4u.Scripts.Rallenex;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Menu.Models
{
    public class MainMenuModel : ModelBase
    {
        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
           
        }

        #endregion
    }
}
