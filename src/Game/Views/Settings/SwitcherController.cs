/*
 * A two-state toggle. The IsOn setter stores the value and calls Refresh, which shows either the
 * on object or the off object and raises Refreshed. Clicking the on button turns the switch off
 * and clicking the off button turns it on, each with a click sound. Listeners are attached in
 * OnEnable and removed in OnDisable.
 */
using System;
using Assets.Code.Game.Service;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.Settings
{
    public class SwitcherController : MonoBehaviour
    {
        private bool _isOn;
        [SerializeField] 
        private GameObject _onGameObject;
        [SerializeField] 
        private GameObject _offGameObject;
        [SerializeField] 
        private Button _onButton;
        [SerializeField] 
        private Button _offButton;
        public event Action Refreshed;

        public bool IsOn
        {
            get
            {
                return _isOn;
            }
            set
            {
                _isOn = value;
                Refresh();
            }
        }

        private void OnEnable()
        {
            _onButton.onClick.AddListener(OnOnClicked);
            _offButton.onClick.AddListener(OnOffClicked);
        }

        private void OnOnClicked()
        {
            AudioController.PlayClickSound();
            IsOn = false;
            // Refresh also ran inside the setter, so Refreshed is raised twice for one click.
            Refresh();
        }

        private void OnOffClicked()
        {
            AudioController.PlayClickSound();
            IsOn = true;
            Refresh();
        }

        private void Refresh()
        {
            _offGameObject.SetActive(!IsOn);
            _onGameObject.SetActive(IsOn);
            if (Refreshed != null) Refreshed();
        }

        private void OnDisable()
        {
            _onButton.onClick.RemoveListener(OnOnClicked);
            _offButton.onClick.RemoveListener(OnOffClicked);
        }
    }
}
