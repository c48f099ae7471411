/*
 * Shows the settings window. Create plays the Show trigger and loads the music and sound switches
 * from the shared SettingsController. A switch change copies the new state into both
 * SettingsController and AudioController. Closing plays the Hide animation, and its completion
 * event calls HideComplete, which disposes the window after unsubscribing every handler.
 */
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using UnityEngine;

namespace Assets.Code.Game.Views.Settings
{
    public class SettingsWindow : GuiView<SettingsWindowController>
    {
        public SettingsWindow(Transform parent) : base("SettingsWindow", parent)
        {
        }

        public override void Create()
        {
            base.Create();
            Controller.Animator.SetTrigger("Show");
            // Set before subscribing: each IsOn assignment runs Refresh and raises Refreshed,
            // which would otherwise write the same values straight back.
            Controller.MusicSwitcher.IsOn = Singleton<SettingsController>.Instance.MusicOn;
            Controller.SoundSwitcher.IsOn = Singleton<SettingsController>.Instance.SoundOn;
            Controller.MusicSwitcher.Refreshed += OnMusicRefreshed;
            Controller.SoundSwitcher.Refreshed += OnSoundRefreshed;
            Controller.CloseButton.onClick.AddListener(OnCloseClicked);
            Controller.OnHideComplete += HideComplete;
        }

        private void OnCloseClicked()
        {
            AudioController.PlayClickSound();
            Controller.Animator.SetTrigger("Hide");
        }

        private void OnSoundRefreshed()
        {
            Singleton<SettingsController>.Instance.SoundOn = Controller.SoundSwitcher.IsOn;
            AudioController.SoundEnabled = Controller.SoundSwitcher.IsOn;
        }

        private void OnMusicRefreshed()
        {
            Singleton<SettingsController>.Instance.MusicOn = Controller.MusicSwitcher.IsOn;
            AudioController.MusicEnabled = Controller.MusicSwitcher.IsOn;
        }

        public virtual void HideComplete()
        {
            Dispose();
        }

        public override void Dispose()
        {
            Controller.MusicSwitcher.Refreshed -= OnMusicRefreshed;
            Controller.SoundSwitcher.Refreshed -= OnSoundRefreshed;
            Controller.CloseButton.onClick.RemoveListener(OnCloseClicked);
            Controller.OnHideComplete -= HideComplete;
            // Handlers are removed before base.Dispose destroys the GameObject, while Controller
            // is still usable.
            base.Dispose();
        }
    }
}
