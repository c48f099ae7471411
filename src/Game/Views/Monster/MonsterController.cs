/*
 * Drives the monster Animator. Update fires a random Blink or Idle trigger whenever the current
 * blinking period has passed, unless StopIdleAnimations has set the stop flag. SuccessAnimation
 * and FailAnimation reset the blink timer, so no idle trigger follows right after them.
 * StartIdleAnimation clears the flag and blinks at once.
 */
using System;
using UnityEngine;

namespace Assets.Code.Game.Views.Monster
{
    public class MonsterController : MonoBehaviour
    {
        public Animator Animator;
        public SpriteRenderer SpriteRenderer;

        private float _lastBlinking;
        private System.Random _random;
        public Transform CandyTarget;
        private bool _stop;
        private float _blinkingPeriod = 2.5f;

        private void Start()
        {
            _random = new System.Random();
        }

        public void StartIdleAnimation()
        {
            _stop = false;
            Animator.SetTrigger("Blink");
        }

        public void StopIdleAnimations()
        {
            _stop = true;
        }

        public void SuccessAnimation()
        {
            _lastBlinking = Time.time;
            Animator.SetTrigger("OpenMouth");
        }

        public void FailAnimation()
        {
            _lastBlinking = Time.time;
            Animator.SetTrigger("Poisoned");
        }

        private void Update()
        {
            if (_stop)
                return;

            if (Time.time - _lastBlinking > _blinkingPeriod)
            {
                // The new period lies in [3, 5) seconds; for example, NextDouble 0.25 gives 3 +
                // 0.5 = 3.5.
                _blinkingPeriod = (float)(3 + _random.NextDouble() * 2);
                _lastBlinking = Time.time;
                Animator.SetTrigger(_random.NextDouble() > 0.5 ? "Blink" : "Idle");
            }
        }
    }
}
