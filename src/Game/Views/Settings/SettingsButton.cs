/*
 * Opens a settings window under a serialized background transform when its button is clicked, with
 * the listener added on enable and removed on disable. During the tutorial the click does nothing
 * until the tutorial step reaches 1.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Views.Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.Settings
{
    [RequireComponent(typeof(Button))]
    public class SettingsButton : MonoBehaviour
    {
        [SerializeField] 
        private Transform _windowBackground;
        private Button _button;
        private void OnEnable()
        {
            // The Button is guaranteed by RequireComponent, so GetComponent finds it.
            _button = GetComponent<Button>();
            _button.onClick.AddListener(OnSettingsClick);
        }

        private void OnSettingsClick()
        {
            if (Singleton<World>.Instance.Player.IsTutorial() &&
                TutorialView.Step < 1)
                return;

            var settingsWindow = new SettingsWindow(_windowBackground);
            settingsWindow.Create();
        }

        private void OnDisable()
        {
            _button.onClick.RemoveListener(OnSettingsClick);
        }
    }
}
