/*
 * Turns the complete window into the loss screen and reports a failed progression for the current
 * level. Retry closes the window with its Hide animation instead of returning to the map. It then
 * either restarts the same level, if the current game's start requirement passes, or opens the
 * buy-lives window.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using Assets.Code.Game.Views.buyLivesWindow;
using GameAnalyticsSDK;
using UnityEngine;

namespace Assets.Code.Game.Views.completeWindow
{
	public class DefeatWindow : CompleteWindowView
	{
		private bool _switchToMapOnClose = true;

		public DefeatWindow(Transform parent) : base(parent) {}

		public override void Create()
		{	
			base.Create();

			Controller.Stars.SetActive(false);
			Controller.TitleText.text = "You lose!";
			// A loss always shows a score of 0.
			Controller.ScoreText.text = "<color=#6fa9dd><size=50>Score:</size> " + 0 + "</color>";
			Controller.Height = 881;
			Controller.SadMonster.SetActive(true);
			Controller.StarsBackground.SetActive(true);
			// The regular close button is hidden; on a loss the window closes only through the
			// loss buttons, Retry or the loss close button.
			Controller.CloseButton.gameObject.SetActive(false);
			Controller.LooseButtons.SetActive(true);
			Controller.RetryButton.onClick.AddListener(OnRetryClick);

            AudioController.PlaySound("Game_over_1");

            GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, Singleton<World>.Instance.Player.CurrentGame.CurrentLevel.Id);
 		}

		private void OnRetryClick()
		{
            AudioController.PlayClickSound();

			Player player = Singleton<World>.Instance.Player;
			// The level is captured before closing, so the retry uses the level that was just
			// lost.
			Core.Models.levels.Level level = player.CurrentGame.CurrentLevel;
			_switchToMapOnClose = false;
			// Passing false plays Hide, so the window animates out and is disposed instead of
			// switching to the map scene.
			Close(false);

			// The check uses the current game's start requirement, not one tied to the level. If
			// the player cannot start, the buy-lives window opens under this window's parent for
			// the same level, with a flag of true.
			if (player.CurrentGame.CurrentGameReference.StartRequirement.Check(
				Singleton<World>.Instance.Player))
			{
				player.CurrentGame.Start(Singleton<World>.Instance.Player, level);
				GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, Singleton<World>.Instance.Player.CurrentGame.CurrentLevel.Id);
			
			}
			else
			{
				var buyLivesWindow = new BuyLivesWindow(GameObject.transform.parent, level, true);
				buyLivesWindow.Create();
			}
		}

		public override void Dispose()
		{	
			base.Dispose();
			Controller.RetryButton.onClick.RemoveListener(OnRetryClick);
		}
	}
}
