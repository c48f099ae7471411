/*
 * Runs the loading splash: it fills a progress bar set from outside and keeps a stream of falling
 * candies going. On enable it waits for the end of the frame, reads the rect sizes and fills the
 * candy area with candies spaced 100 units apart. After that, Update adds a new candy at the top
 * each time 140 ms have passed since the last one, always in a column different from the one
 * before.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Code.Game.Service.Splash;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Service
{
	public class SplashController : MonoBehaviour
	{
		[SerializeField]
		private GameObject _candyPrefab;

		private DateTime _lastGeneratedTime;
		private static readonly TimeSpan GENERATION_DELAY = new TimeSpan(0, 0, 0, 0, milliseconds: 140);
		private static System.Random rnd = new System.Random();

		private int _currentX;
		private static List<float> _xCoordinates = new List<float>() {-295f, -157f, -20f, 112f, 243f, 380f};
		private float _destinationY;

		[SerializeField]
		private RectTransform _candies;

		[SerializeField]
		private Image _progressBarImage;

		[SerializeField]
		private RectTransform _particles;


		void OnEnable()
		{
			StartCoroutine(Initialize());
		}

		private IEnumerator Initialize()
		{
			yield return new WaitForEndOfFrame();

			var rectTransform = (RectTransform) transform;
			_destinationY = rectTransform.rect.height;
			// For a candy area 1000 units high, y takes 0, -100, ..., -900, giving ten candies.
			for (float y = 0; y > -_candies.rect.height; y -= 100f)
			{
				GenerateCandy(y: y);
			}
		}

		private void GenerateCandy(float y)
		{
			_lastGeneratedTime = DateTime.Now;

			var candyGO = Instantiate(_candyPrefab);
			candyGO.transform.SetParent(_candies, worldPositionStays: false);

			var rectTransform = (RectTransform) candyGO.transform;
			rectTransform.anchoredPosition = new Vector3(GetRandomX(), y);

			var iconController = candyGO.GetComponent<SplashIconController>();
			// The new candy needs the area height for its fall speed and fading.
			iconController.RefreshAlpha(_candies.rect.height);
		}

		private float GetRandomX()
		{
			// Steps one or two columns with equal chance, wrapping to 0 past the last of the six
			// columns, so two candies in a row never share a column. For example, 4 + 2 = 6 wraps
			// to 0.
			_currentX = (rnd.NextDouble() > 0.5) 
				? _currentX + 1
				: _currentX + 2;
			if (_currentX > _xCoordinates.Count - 1)
			{
				_currentX = 0;
			}

			var index = _currentX;
			return _xCoordinates[index];
		}

		private void Update()
		{
			if (DateTime.Now - _lastGeneratedTime > GENERATION_DELAY)
			{
				GenerateCandy(y: 0);
			}
		}

		public void SetProgress(float progress)
		{
			_progressBarImage.fillAmount = progress;

			// The particles follow the bar's edge: progress 0 puts them at -370, and 1 puts them
			// at 370.
			_particles.localPosition = new Vector3(
				-370f + progress*2*370f,
				_particles.localPosition.y);
		}
	}
}
