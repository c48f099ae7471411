/*
 * Exposes the settings window's switches and close button. Invoking HideCompleteAnimationEvent
 * raises OnHideComplete and does nothing if no handler is attached. Animator is looked up with
 * GetComponent on every access.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.Settings
{
    public class SettingsWindowController : MonoBehaviour
    {
        public SwitcherController MusicSwitcher;
        public SwitcherController SoundSwitcher;
        public Button CloseButton;
        public event Action OnHideComplete;
        
        public Animator Animator
        {
            get { return GetComponent<Animator>(); }
        }

        private void HideCompleteAnimationEvent()
        {
            if (OnHideComplete != null) OnHideComplete();
        }
    }

}
