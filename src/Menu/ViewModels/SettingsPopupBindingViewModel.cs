/*
 * Binds the settings popup to SettingsPopupController. Awake hooks the controller's
 * InitializePopupAction, so opening the popup refreshes both switch sprites and then shows it.
 * Each button click flips one switch on the controller and re-reads both states to pick the
 * sprites.
 */
using Menu.Controllers;
using Packages.M4u.Scripts.Rallenex;
using UnityEngine;
using Utilities;

namespace Menu.ViewModels
{
    /// <summary>
    /// Settings popup; each switch shows its enabled or disabled sprite, and back closes it.
    /// </summary>
    public class SettingsPopupBindingViewModel : OblanixViewModel<SettingsPopupController>
    {
        #region Binding Parameters

        private readonly OblanixProp<Sprite> _musicImage = new OblanixProp<Sprite>();
        private readonly OblanixProp<Sprite> _sfxImage = new OblanixProp<Sprite>();

        #endregion

        #region Binding Properties

        public Sprite MusicImage
        {
            get => _musicImage.Value;
            set => _musicImage.Value = value;
        }

        public Sprite SfxImage
        {
            get => _sfxImage.Value;
            set => _sfxImage.Value = value;
        }

        #endregion

        #region Methods

        protected override void Awake()
        {
            base.Awake();
            // The controller invokes this with ?. from InitializePopup; until it is set, opening
            // the popup neither refreshes the sprites nor shows it.
            Controller.InitializePopupAction = InitializePopup;
        }

        private void InitializePopup()
        {
            // The sprites are set before IsShown, so the popup appears with pictures that match
            // the current switches.
            SetImages();
            IsShown = true;
        }

        private void SetImages()
        {
            // Both states are read from the sound manager on every call, so the sprites follow its
            // stored state; for example, MusicOn true gives spr_EnabledMusic.
            MusicImage = Controller.MusicOn ? OblanixResource.Sprites.spr_EnabledMusic : OblanixResource.Sprites.spr_DisabledMusic;
            SfxImage = Controller.SoundOn ? OblanixResource.Sprites.spr_EnabledSfx : OblanixResource.Sprites.spr_DisabledSfx;
        }

        protected override void OnBackPressed()
        {
            Controller.ClosePopup();
        }

        #endregion

        #region Events

        public void OnMusicButtonClickEvent()
        {
            // SetImages runs after the switch, so the sprite shows the new value read back from
            // the sound manager.
            Controller.SwitchMusic();
            SetImages();
        }

        public void OnSfxButtonClickEvent()
        {
            Controller.SwitchSound();
            SetImages();
        }

        public void OnClosePopupClickEvent()
        {
            Controller.ClosePopup();
        }

        #endregion
    }
}
