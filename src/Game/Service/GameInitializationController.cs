/*
 * Drives the loading scene: it sets up the context, world, save hooks and purchases, animates a
 * one-second progress bar, then leaves once for the first tutorial level or the map.
 */
using Assets.Code.Core.Utils;
using CatVsDog.Purchases;
using Assets.Code.Game.config;
using Assets.Code.Game.Views.Gameplay;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Service
{
	public class GameInitializationController : MonoBehaviour
	{
		[SerializeField]
		private Image _progressBar;

		[SerializeField]
		private RectTransform _particles;

		private float _startTime;

		private bool _switched;

		private void Start()
		{
			// GlobalContext goes first because its server controller supplies the player node, and
			// the world's Player must exist before the save hooks attach to it.
			Singleton<GlobalContext>.Instance.Initialize();

			var playerNode = Singleton<GlobalContext>.Instance.ServerController.GetPlayerNode();

			Singleton<Core.Models.World>.Instance.Initialize(playerNode);
			Singleton<GlobalContext>.Instance.InitializeSaving(Singleton<Core.Models.World>.Instance.Player);
			PurchaseManager.Instance.Initialize();

			_startTime = Time.time;
		}

		private void Update()
		{
			float dif = Time.time - _startTime;

			const float duration = 1f;

			// Progress runs from 0 to 1 over the second; at 0.5 the bar is half full and the
			// particles sit at -370 + 0.5 * 740 = 0.
			float progress = dif/duration;
			_progressBar.fillAmount = progress;

			_particles.localPosition = new Vector3(
				-370f + progress * 2 * 370f,
				_particles.localPosition.y);

			// The switch is asked for once; asking again would restart the load and the level.
			if (dif > duration && !_switched)
			{
				_switched = true;
				var player = Singleton<Core.Models.World>.Instance.Player;
				if (player.IsTutorial())
				{

					// A tutorial player with no lives gets five before level "0" starts.
					if (player.RenewableResources["lives"].Amount == 0)
					player.RenewableResources["lives"].Increment(5);

					Singleton<SettingsController>.Instance.MusicOn = true;
					Singleton<SettingsController>.Instance.SoundOn = true;
					AudioController.MusicEnabled = true;
					AudioController.SoundEnabled = true;
						
					player.CurrentGame.Start(player,player.Levels["0"]);
					SceneController.SwitchScene(SceneController.Scenes.Gameplay, synchronous: false);
				}
				else
				{
					SceneController.SwitchScene (SceneController.Scenes.Map, synchronous: false);
				}
			}
		}
	}
}
