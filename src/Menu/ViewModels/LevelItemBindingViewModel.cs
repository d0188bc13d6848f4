/*
 * Backs one cell of the levels list. It holds the level number, its sprite and the current, locked
 * and completed flags. On a tap it stores the chosen level in GameManager and starts loading the
 * gameplay scene.
 */
using Extensions;
using Infrastructure;
using GameplayScripts;
using UnityEngine;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using Utilities;
using Menu.Controllers;
using Packages.M4u.Scripts.Rallenex;

namespace Menu.ViewModels
{
    public class LevelItemBindingViewModel : OblanixViewModel<LevelItemController>
    {
        #region Binding Parameters

        private readonly OblanixProp<Sprite> _levelNumberImage = new OblanixProp<Sprite>();
        private readonly OblanixProp<int> _totalLevelNumber = new OblanixProp<int>();
        
        private readonly OblanixProp<bool> _isCurrent = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _isLocked = new OblanixProp<bool>();
        private readonly OblanixProp<bool> _isCompleted = new OblanixProp<bool>();

        /// <summary>
        /// Stays null until the first unlocked tap, and then guards against starting the scene load
        /// a second time.
        /// </summary>
        private AsyncOperation _loadSceneAsync;
        
        private int _levelNumber = 0;

        #endregion

        #region Constructor

        #endregion
        
        #region Binding Properties

        /// <summary>
        /// Setting the number also replaces the displayed sprite through the ToSprite extension,
        /// which keeps image and number in step.
        /// </summary>
        public int LevelNumber
        {
            get => _levelNumber;
            set
            {
                _levelNumber = value;
                LevelNumberImage = _levelNumber.ToSprite();
            }
        }
        
        public Sprite LevelNumberImage
        {
            get => _levelNumberImage.Value;
            set => _levelNumberImage.Value = value;
        }

        public int TotalLevelNumber
        {
            get => _totalLevelNumber.Value;
            set => _totalLevelNumber.Value = value;
        }
        
        public bool IsCurrent
        {
            get => _isCurrent.Value;
            set => _isCurrent.Value = value;
        }
        
        public bool IsLocked
        {
            get => _isLocked.Value;
            set => _isLocked.Value = value;
        }
        
        public bool IsCompleted
        {
            get => _isCompleted.Value;
            set => _isCompleted.Value = value;
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            // IsListView is set before base.Awake. The placeholder sprite stays until LevelNumber
            // is assigned.
            IsListView = true;
            LevelNumberImage = GameManager.Instance.NoImageSprite;
            base.Awake();
        }

        /// <summary>
        /// List items ignore back presses.
        /// </summary>
        protected override void OnBackPressed()
        {
            
        }

        #endregion
        
        #region Events
        
        public void OnCellButtonClickEvent()
        {
            // Taps on locked cells are ignored.
            if (IsLocked)
                return;
            
            // These GameManager fields are rewritten on every unlocked tap. The scene load itself
            // starts only once per cell, because the stored operation stays non-null after the
            // first tap.
            GameManager.Instance.IsDailyChallenge = false;
            GameManager.Instance.SelectedLevelNumber = LevelNumber;
            GameManager.Instance.ActiveControllerName = typeof(GameplayHud).Name;
            if (_loadSceneAsync == null)
            {
                _loadSceneAsync = SceneManager.LoadSceneAsync(Scenes.scn_Gameplay.ToString());
            }
        }
        
        #endregion
    }
}
