/*
 * Binds a tutorial popup that shows a message and, for a hint item, how many of that hint the
 * player holds and what it costs. The controller calls InitializePopup through the action hooked
 * in Awake. The other buttons either hand the result back to the controller or start a Google Play
 * sign-in that resets the saved player data and reloads the menu.
 */
using Packages.M4u.Scripts.Rallenex;
using Controllers;
using Infrastructure;
using Menu.Controllers;
using UnityEngine.SceneManagement;

namespace Menu.ViewModels
{
    public class TutorialPopupBindingViewModel : OblanixViewModel<TutorialPopupController>
    {
        private readonly OblanixProp<string> _message = new();
        private readonly OblanixProp<int> _hintCount = new();
        private readonly OblanixProp<int> _hintCost = new();

        public string Message
        {
            get => _message.Value;
            set => _message.Value = value;
        }

        public int HintCount
        {
            get => _hintCount.Value;
            set => _hintCount.Value = value;
        }

        public int HintCost
        {
            get => _hintCost.Value;
            set => _hintCost.Value = value;
        }

        protected override void Awake()
        {
            base.Awake();
            Controller.InitializePopupAction = InitializePopup;
        }

        private void InitializePopup(string message, int itemValue)
        {
            Message = message;

            // Item 1 reads SimpleHint at a cost of 40, item 2 reads AdvanceHint at 80, and item 3
            // reads MultiHint at 200. Any other value leaves HintCount and HintCost as they were.
            if (itemValue == 1)
            {
                HintCount = GameManager.Instance.PlayerSaveData.SimpleHint;
                HintCost = 40;
            }

            if (itemValue == 2)
            {
                HintCount = GameManager.Instance.PlayerSaveData.AdvanceHint;
                HintCost = 80;
            }

            if (itemValue == 3)
            {
                HintCount = GameManager.Instance.PlayerSaveData.MultiHint;
                HintCost = 200;
            }
            
            IsShown = true;
        }

        public void OnGoogleConfirmClickEvent()
        {
            GooglePlayController.Instance.TryLogin((succeed) =>
            {
                if (succeed)
                {
                    // The flag is cleared both in memory and in storage, and the saved player data
                    // key is removed before Initialize runs. Once Initialize completes, its
                    // callback loads the menu scene. A failed login does nothing.
                    GameManager.Instance.PreventGoogleSave = false;
                    ES3.Save(nameof(GameManager.Instance.PreventGoogleSave), false);
                    ES3.DeleteKey(nameof(GameManager.Instance.PlayerSaveData));
                    GameManager.Instance.Initialize(() => SceneManager.LoadSceneAsync(Scenes.scn_Menu.ToString()));
                }
            });
        }

        public void OnGoogleDenyClickEvent()
        {
            Controller.ShowWelcomePopup();
        }

        public void OnCloseButtonClickEvent()
        {
            Controller.ClosePopupByDeny();
        }

        public void OnConfirmMessageClickEvent()
        {
            Controller.ClosePopupByConfirm();
        }

        protected override void OnBackPressed()
        {
        }
    }
}
