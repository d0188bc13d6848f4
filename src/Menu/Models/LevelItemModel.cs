/*
 * Holds one level entry: its number, the total level count and its current, locked and completed
 * flags. ToViewModel copies all five into a LevelItemBindingViewModel.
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
    public class LevelItemModel : ModelBase
    {
        #region properties

        public int LevelNumber { get; set; }

        public int TotalLevelNumber { get; set; }

        public bool IsCurrent { get; set; }

        public bool IsLocked { get; set; }

        public bool IsCompleted { get; set; }

        #endregion

        #region methods

        public override void ToViewModel<TViewModel>(TViewModel viewModel)
        {
            // The as-cast yields null for any other view-model type, and the Unity bool check then
            // skips the copy, leaving a mismatched view model unchanged. Id is not copied.
            var levelItemViewModel = viewModel as LevelItemBindingViewModel;

            if (levelItemViewModel)
            {
                levelItemViewModel.LevelNumber = this.LevelNumber;
                levelItemViewModel.TotalLevelNumber = this.TotalLevelNumber;
                levelItemViewModel.IsLocked = this.IsLocked;
                levelItemViewModel.IsCurrent = this.IsCurrent;
                levelItemViewModel.IsCompleted = this.IsCompleted;
            }
        }

        #endregion
    }
}
