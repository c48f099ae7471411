/*
 * Sets up the gameplay scene on start: it plays the game music and creates the gameplay view, the
 * menu for the current level and, for a tutorial player, a tutorial view. It disposes each of them
 * on destroy.
 */
using Assets.Code.Core.Models.levels;
using Assets.Code.Game.Service;
using Assets.Code.Game.Views.gameplayMenu;
using UnityEngine;

namespace Assets.Code.Game.Views.Gameplay
{
	public class GameplayStart : MonoBehaviour
	{
		private GameplayView _gameplayView;
		private GameplayMenu _gameplayMenu;
		private TutorialView _tutorialView;

		private void Start()
		{
			AudioController.PlayMusic("game_music");
			  
			_gameplayView = new GameplayView(transform);
			_gameplayView.Create();

			_gameplayMenu = new GameplayMenu(transform, Core.Utils.Singleton<Core.Models.World>.Instance.Player.CurrentGame.CurrentLevel);
			_gameplayMenu.Create();

			var player = Core.Utils.Singleton<Core.Models.World>.Instance.Player;
			if (player.IsTutorial())
			{
				// The tutorial view is built after the gameplay view, which it receives.
				_tutorialView = new TutorialView(transform, player, _gameplayView);
				_tutorialView.Create();
				
			}
			

		}

		private void OnDestroy()
		{
			_gameplayView.Dispose();
			_gameplayMenu.Dispose();
			if (_tutorialView != null)
				_tutorialView.Dispose();
		}
	}
}
