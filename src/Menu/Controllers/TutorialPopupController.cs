/*
 * Runs a general-purpose popup. It passes the PopupData text and number to InitializePopupAction
 * and keeps FirstAction and SecondAction as the confirm and deny callbacks. Both close buttons
 * first close the popup registered under this controller's type, then run the stored callback.
 * ShowWelcomePopup replaces this popup with the welcome prefab under the same controller type.
 * That popup's second action messages MainMenuBindingViewModel to show the tutorial hand.
 */
using Contracts;
using Controllers;
using Infrastructure;
using JetBrains.Annotations;
using Messaging.Hub.Providers;
using Models;
using Models.Constants;
using Menu.ViewModels;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Utilities;

namespace Menu.Controllers
{
    public class TutorialPopupController : ControllerBase, IPopupController
    {
        #region properties

        protected internal override bool IsPopup { get; set; } = true;

        #endregion

        #region methods

        protected internal override bool IsSingleView { [UsedImplicitly] get; set; }

        public System.Action<string, int> InitializePopupAction { get; set; }

        public System.Action ConfirmAction { [UsedImplicitly] get; set; }

        public System.Action DenyAction { [UsedImplicitly] get; set; }

        public void InitializePopup(PopupData popupData)
        {
            // A null popupData clears both callbacks, so actions from an earlier popup are not
            // kept.
            this.ConfirmAction = popupData == null ? null : popupData.FirstAction;
            this.DenyAction = popupData == null ? null : popupData.SecondAction;

            // The text falls back to null, and the number falls back to 0 when either popupData or
            // ExtraValue is null. For example, an ExtraValue of 3 passes 3, and a null ExtraValue
            // passes 0.
            this.InitializePopupAction?.Invoke(popupData == null ? null : popupData.Data,
                                               popupData == null ? 0 : popupData.ExtraValue ?? 0);
        }

        [UsedImplicitly]
        public void ShowWelcomePopup()
        {
            OblanixResource.GameObjects.WelcomePopup_async(result =>
            {
                // Skips everything when the async load returns no object.
                if(result)
                {
                    // Closes the current popup before the welcome popup is shown under the same
                    // controller type.
                    this.ClosePopup();

                    PopupController.Instance.ShowPopup(typeof(TutorialPopupController), result, new PopupData { SecondAction = () =>
                        {
                            var eventData = new MessageData<string, string> { Command = "ShowTutorialHand", Message = string.Empty };
                            SimpleMessaging.Instance.SendMessage(eventData, nameof(MainMenuBindingViewModel));
                        }});
                }
            });
        }

        [UsedImplicitly]
        public void ClosePopupByConfirm()
        {
            this.ClosePopup();
            // Closing happens before the callback, so a callback that opens another popup of this
            // type is not closed by this call.
            this.ConfirmAction?.Invoke();
        }

        [UsedImplicitly]
        public void ClosePopupByDeny()
        {
            this.ClosePopup();
            this.DenyAction?.Invoke();
        }

        private void ClosePopup()
        {
            PopupController.Instance.ClosePopup(this.GetType());
        }

        #endregion
    }
}
