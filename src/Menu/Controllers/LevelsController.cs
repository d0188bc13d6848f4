/*
 * Backs the levels screen. It fetches a chapter's levels and chapter name from GameDataService and
 * converts the LevelItemModel list into LevelItemBindingViewModel entries for the list.
 */
using System.Collections.Generic;
using Controllers;
using DataServices;
using Menu.Models;
using Menu.ViewModels;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using Utilities;

namespace Menu.Controllers
{
    public class LevelsController : ControllerBase
    {
        /// <summary>
        /// The levels screen is marked as a single view.
        /// </summary>
        protected internal override bool IsSingleView { get; set; } = true;

        protected internal override bool IsPopup { get; set; }

        /// <summary>
        /// Fills levelItems, the caller's list, with view models built from the chapter's levels.
        /// </summary>
        public void InitializeLevelsList(List<LevelItemBindingViewModel> levelItems, int chapterNumber)
        {
            var chapterLevels = Singleton<GameDataService>.Instance.GetChapterLevels(chapterNumber);
            // The generic arguments name the model type, the view-model type and GameObject; this
            // controller's gameObject is passed along with the target list.
            OblanixModelToViewModel.ToViewModels<LevelItemModel, LevelItemBindingViewModel, GameObject>(chapterLevels, levelItems, gameObject, typeof(LevelItemBindingViewModel));
        }
    
        /// <summary>
        /// A thin pass-through to GameDataService for the chapter's display name.
        /// </summary>
        public string GetChapterName(int chapterNumber)
        {
            return Singleton<GameDataService>.Instance.GetChapterName(chapterNumber);
        }
    }
}
