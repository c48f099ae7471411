/*
 * Turns the complete window into the win screen. It shows the current game's star count as the
 * score, lights one star object per earned star, plays cheers and reports the level as completed.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using GameAnalyticsSDK;
using UnityEngine;

namespace Assets.Code.Game.Views.completeWindow
{
	public class VictoryWindow : CompleteWindowView
	{
		public VictoryWindow(Transform parent) : base(parent) {}

		public override void Create()
		{	
			base.Create();

            int stars = Singleton<World>.Instance.Player.CurrentGame.Stars;
			Controller.TitleText.text = "You win!";
			Controller.ScoreText.text = "<color=#6fa9dd><size=50>Score:</size> " + stars + "</color>";

			// Each star turns on at its own threshold; for example, 2 stars turn on Star1 and
			// Star2 and leave Star3 off.
			Controller.Star1.SetActive(stars > 0);
			Controller.Star2.SetActive(stars > 1);
			Controller.Star3.SetActive(stars > 2);

			AudioController.PlaySound("Cheers");

			GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, Singleton<World>.Instance.Player.CurrentGame.CurrentLevel.Id);

		}
	}
}
