/*
 * Switches between the map and gameplay scenes. It either loads at once or, when an instance is
 * alive and the call is asynchronous, shows the splash and holds the new scene back for a second
 * while its progress bar fills. The static fields let the static SwitchScene hand the pending load
 * to the instance's Update.
 */
using Assets.Code.Game.Service.Splash;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

namespace Assets.Code.Game.Service
{
	public class SceneController : MonoBehaviour
	{
		private static GameObject _splash;
		private static SceneController _current;
		private static AsyncOperation _loadingOperation;
		
		[SerializeField]
		private SplashController _splashController;

		private static float _startSwitchTime;

		private void Start()
		{
			_current = this;
		}

		public static void SwitchScene(Scenes scene, bool synchronous = false)
		{
			var sceneName = string.Empty;

			switch (scene)
			{
				case Scenes.Map:
					sceneName = "Map";
					break;
				
				case Scenes.Gameplay:
					sceneName = "Gameplay";
					break;
				
				default:
					break;
			}

			// With no live instance there is no splash to show, so the scene loads synchronously.
			if (synchronous || _current == null)
			{
				SceneManager.LoadScene(sceneName);
			}
			else
			{
				_current._splashController.gameObject.SetActive(true);
				_startSwitchTime = Time.time;
				_loadingOperation = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
				_loadingOperation.allowSceneActivation = false;
			}
		}

		private void Update()
		{
			if (_loadingOperation != null)
			{
				float difference = Time.time - _startSwitchTime;
				_current._splashController.SetProgress(difference / 1f);
				// Activation waits until one second has passed, even if loading finished earlier.
				if (difference > 1f)
				{
					_loadingOperation.allowSceneActivation = true;
				}
				if (_loadingOperation.isDone)
				{
					_loadingOperation = null;
				}
			}
		}

		private void OnDestroy()
		{
			_current = null;
		}
		
		public enum Scenes
		{
			Gameplay,
			Map
		} 
	}
}
