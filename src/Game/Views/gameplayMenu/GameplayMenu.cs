/*
 * Fills the gameplay menu for a level: the level name, the lives counter and the star bar at the
 * current star count. While the view lives, it follows the current game's events. A mistake moves
 * the bar to the game's new star count, and a new game start sets it back to three stars. Dispose
 * removes both handlers.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using Assets.Code.Game.ViewReferences;
using UnityEngine;

namespace Assets.Code.Game.Views.gameplayMenu
{
	public class GameplayMenu : GuiView<GameplayMenuController>
	{
		private Level _level;

        public GameplayMenu(Transform parent, Level level) : base("Gameplay/Prefabs/GameplayMenu", parent)
		{
			_level = level;
		}

		public override void Create()
		{
			base.Create();
			// The display name comes from the view reference keyed by the level's Id, not from the
			// level itself.
			LevelViewReference levelViewReference = 
				Singleton<GlobalContext>.Instance.ViewReferences.Get<LevelViewReference>()[_level.Id];
			Controller.LevelText.text = string.Format("<size=45>{0}</size> \nlevel", levelViewReference.Name);

			var renewableResources = Singleton<World>.Instance.Player.RenewableResources;
			var lives = renewableResources["lives"];
			Controller.LivesController.SetLives(lives);

			// The bar is set without animation so that it matches the star count already reached
			// when the menu opens.
			Controller.StarsProgressBarController.SetStarInstantly(
				Singleton<World>.Instance.Player.CurrentGame.Stars);

			Singleton<World>.Instance.Player.CurrentGame.CurrentGameEvent.Mistake += CurrentGameEventOnMistake;
			Singleton<World>.Instance.Player.CurrentGame.CurrentGameEvent.Start += OnGameStart;
		}

		private void OnGameStart(Level level)
		{
			// SetStar animates only downward. Going from, say, 1 star to 3 is not a decrease, so
			// the bar and stars jump straight to full.
			Controller.StarsProgressBarController.SetStar(3);
		}

		private void CurrentGameEventOnMistake(Level level)
		{
			// After a mistake, a lower star count makes the bar fall over about a second, with
			// that star's particles shown.
			Controller.StarsProgressBarController.SetStar(Singleton<World>.Instance.Player.CurrentGame.Stars);
		}

		public override void Dispose()
		{
			base.Dispose();
			// Both handlers are detached from the shared game event; otherwise later mistakes or
			// starts would still reach this disposed menu.
			Singleton<World>.Instance.Player.CurrentGame.CurrentGameEvent.Mistake -= CurrentGameEventOnMistake;
			Singleton<World>.Instance.Player.CurrentGame.CurrentGameEvent.Start -= OnGameStart;
		}
	}
}
