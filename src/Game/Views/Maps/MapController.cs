/*
 * Sets up the map scene: a region view placed under a serialized background, a lives counter and
 * the map music. It also listens to the current game's Start event so that starting a level
 * switches to the gameplay scene. OnDestroy disposes the region view and removes that listener.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using Assets.Code.Game.Views.regions;
using UnityEngine;

namespace Assets.Code.Game.Views.Maps
{
	public class MapController : MonoBehaviour
	{
		[SerializeField]
		private Transform _regionsBackground;

		private RegionView _regionView;
		private LivesView _livesView;

		public void Start()
		{
			_regionView = new RegionView(transform);
			_regionView.Create();
			// SetParent with worldPositionStays false keeps the region's local layout values
			// instead of preserving its world position under the new background.
			_regionView.RectTransform.SetParent(_regionsBackground, false);

			_livesView = new LivesView(transform);
			_livesView.Create();

			Singleton<World>.Instance.Player.CurrentGame.CurrentGameEvent.Start += OnStart;

            AudioController.PlayMusic("game_map_music");
		}

		private void OnStart(Level level)
		{
			// The handler ignores which level started; the gameplay scene presumably reads the
			// current game itself.
			SceneController.SwitchScene(SceneController.Scenes.Gameplay, false);
		}

		public void OnDestroy()
		{
			_regionView.Dispose();

			// The event belongs to the shared World instance, so without removing the handler it
			// would keep calling OnStart on this destroyed component.
			Singleton<World>.Instance.Player.CurrentGame.CurrentGameEvent.Start -= OnStart;
		}
	}
}
