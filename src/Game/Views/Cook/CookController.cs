/*
 * Cook character component that holds the parts its view toggles and, on its own, fires a random
 * blink animation every five to seven seconds.
 */
using System;
using Assets.Code.Game.Views.Monster;
using UnityEngine;
using Random = System.Random;

namespace Assets.Code.Game.Views.Cook
{
	public class CookController : MonoBehaviour
	{
		public SpriteRenderer SpriteRenderer;
		public Animator Animator;
		public GameObject Hand;
		public GameObject PhraseCloud;
		public GameObject ThoughtCloud;
		public TextMesh Text;
		public TextMesh Text2;

		private float _lastBlinking;
		private float _blinkingPeriod = 5f;

		private Random _random;

		void Start ()
		{
			_random = new Random(DateTime.Now.Millisecond);
		}

		void Update ()
		{

			if (Time.time - _lastBlinking > _blinkingPeriod)
			{
				// A NextDouble of 0.25 gives a 5.5 second wait before the next blink.
				_blinkingPeriod = (float) (5f + _random.NextDouble() * 2);
				_lastBlinking = Time.time;
				Animator.SetTrigger(_random.NextDouble() > .5 ? "Blink" : "BlinkAndWatch");
			}
		}
	}
}
