/*
 * Builds the "Lives" GUI view under the given parent. Once base.Create has run, it passes the
 * player's "lives" renewable resource to the view's controller, which then draws it.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Views.gameplayMenu;
using UnityEngine;

namespace Assets.Code.Game.Views.Maps
{
	public class LivesView : GuiView<LivesController>
	{
		public LivesView(Transform parent) : base("Lives", parent) {}

		public override void Create()
		{
			base.Create();

			var renewableResources = Singleton<World>.Instance.Player.RenewableResources;
			var lives = renewableResources["lives"];
			Controller.SetLives(lives);
		}
	}
}
