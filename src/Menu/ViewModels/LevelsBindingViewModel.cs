/*
 * Levels screen for one chapter. On each show it chooses a tutorial hand from the saved tutorial
 * step. It then has the controller fill LevelList for the chapter passed as show data and reads
 * the chapter title. Going back plays the animator's Back trigger, waits 0.8 seconds and shows the
 * chapters view. _isGoingBack stops repeated back presses from starting that sequence twice.
 */
using System.Collections;
using System.Collections.Generic;
using DataServices;
using Models;
using Models.Constants;
using UnityEngine;
using Controllers;
using Menu.Controllers;
using Packages.M4u.Scripts.Rallenex;
using Utilities;

namespace Menu.ViewModels
{
    public class LevelsBindingViewModel : OblanixViewModel<LevelsController>
    {
        #region Binding Parameters
        
        private readonly OblanixProp<bool> _showFirstTutorialHand = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _showSecondTutorialHand = new OblanixProp<bool>();

        private readonly OblanixProp<Animator> _levelsAnimator = new OblanixProp<Animator>();
        
        private readonly OblanixProp<string> _chapterName = new OblanixProp<string>();

        // Set while going back to the chapters view, and cleared when this view is shown again.
        private bool _isGoingBack;

        /// <summary>
        /// Starts as an empty list, and this same instance is handed to InitializeLevelsList on
        /// each show.
        /// </summary>
        private readonly OblanixProp<List<LevelItemBindingViewModel>> _levelList =
            new OblanixProp<List<LevelItemBindingViewModel>>(new List<LevelItemBindingViewModel>());

        #endregion
        
        #region Constructor

        #endregion

        #region Binding Properties

        public bool ShowFirstTutorialHand
        {
            get => _showFirstTutorialHand.Value;
            set => _showFirstTutorialHand.Value = value;
        }
        
        public bool ShowSecondTutorialHand
        {
            get => _showSecondTutorialHand.Value;
            set => _showSecondTutorialHand.Value = value;
        }
        
        public Animator LevelsAnimator
        {
            get => _levelsAnimator.Value;
            set => _levelsAnimator.Value = value;
        }

        public string ChapterName
        {
            get => _chapterName.Value;
            set => _chapterName.Value = value;
        }

        public List<LevelItemBindingViewModel> LevelList
        {
            get => _levelList.Value;
            set => _levelList.Value = value;
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            base.Awake();
            Controller.OnIsShownChanged = OnIsShownChanged;
        }
        
        private void OnIsShownChanged(bool shown, object data)
        {
            if (!shown) return;
            _isGoingBack = false;
            
            // FirstStep shows the first hand and ThirdStep the second; any other step shows
            // neither. The step is read from the data service up to twice.
            if (Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.FirstStep)
            {
                ShowFirstTutorialHand = true;
                ShowSecondTutorialHand = false;
            }
            else if (Singleton<GameDataService>.Instance.GetTutorialStep() == TutorialStep.ThirdStep)
            {
                ShowFirstTutorialHand = false;
                ShowSecondTutorialHand = true;
            }
            else
            {
                ShowFirstTutorialHand = false;
                ShowSecondTutorialHand = false;
            }
            
            // Show data that is not an int, including null, falls back to chapter 1. Data 3 loads
            // chapter 3.
            var chapterNumber = data as int? ?? 1;
            Controller.InitializeLevelsList(LevelList, chapterNumber);
            ChapterName = Controller.GetChapterName(chapterNumber);
        }

        protected override void OnBackPressed()
        {
            // Acts only while visible with no popup open.
            if (IsShown && !PopupController.Instance.IsAnyPopupShown) StartCoroutine(ShowChaptersViewModel());
        }

        private IEnumerator ShowChaptersViewModel()
        {
            // A second press during the wait ends here, because the flag stays set until the next
            // show resets it.
            if (_isGoingBack) yield break;
            _isGoingBack = true;
            if(LevelsAnimator) LevelsAnimator.SetTrigger("Back");
            // The fixed wait gives the Back trigger time to play before the chapters view is
            // shown.
            yield return new WaitForSeconds(0.8f);
            Controller.ShowView(typeof(ChaptersController), null);
        }
        
        #endregion


        
        #region Events

        public void OnBackButtonClickEvent()
        {
            OnBackPressed();
        }

        #endregion
    }
}
