using System;
using Contracts;
using Controllers;
using Infrastructure;
using Models;
using Utilities;

namespace Menu.Controllers
{
    /// <summary>
    /// Settings popup opened from the main menu: music and sound effects on or off. The sound
    /// manager keeps both switches across starts.
    /// </summary>
    public class SettingsPopupController : ControllerBase, IPopupController
    {
        protected internal override bool IsPopup { get; set; } = true;

        protected internal override bool IsSingleView { get; set; }

        public Action InitializePopupAction { get; set; }

        public bool MusicOn => Singleton<OblanixSoundManager>.Instance.MusicOn;

        public bool SoundOn => Singleton<OblanixSoundManager>.Instance.SoundOn;

        /// <summary>
        /// The popup data is ignored; the view model reads the switches itself.
        /// </summary>
        public void InitializePopup(PopupData popupData)
        {
            InitializePopupAction?.Invoke();
        }

        public void SwitchMusic()
        {
            Singleton<OblanixSoundManager>.Instance.MusicOn = !MusicOn;
            // Turning music off stopped the menu music; turning it on starts it again.
            if (MusicOn)
            {
                OblanixResource.AudioClips.mainMenu_async(mainMenu =>
                {
                    if (mainMenu) Singleton<OblanixSoundManager>.Instance.StartPlay(mainMenu, Hellmade.Sound.Audio.AudioType.Music, true, 0.6f, null, null);
                });
            }
        }

        public void SwitchSound()
        {
            Singleton<OblanixSoundManager>.Instance.SoundOn = !SoundOn;
        }

        public void ClosePopup()
        {
            PopupController.Instance.ClosePopup(GetType());
        }
    }
}
