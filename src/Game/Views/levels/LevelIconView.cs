/*
 * Builds one map icon for a level. The icon's look comes from the level's requirement and stars.
 * Its number is the level Id plus one, and its anchor point comes from the level's view reference.
 * A click starts that level when the current game's start requirement passes, and otherwise opens
 * the buy-lives window for it.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.References.Levels;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using Assets.Code.Game.ViewReferences;
using Assets.Code.Game.Views.buyLivesWindow;
using GameAnalyticsSDK;
using UnityEngine;

namespace Assets.Code.Game.Views.levels
{
	public class LevelIconView : GuiView<LevelIconController>
	{
		private readonly LevelReference _levelReference;
		private readonly Level _level;

		private bool _isLast;

		public LevelIconView(Level level, Transform parent, bool isLast) : base("LevelIcons/Prefabs/LevelIcon", parent)
		{
			_levelReference = level.Reference;
			_level = level;
			_isLast = isLast;
		}

		public override void Create()
		{
			base.Create();

			// The icon is active only if the player meets this level's own requirement at creation
			// time; the view does not recheck it later.
			Controller.Enable(_level.Reference.Requirement.Check(Singleton<World>.Instance.Player), _isLast);

			Controller.ShowStars(_level.Stars);

			// Ids are numeric strings counted from zero, so Id "0" shows as 1; an Id that is not
			// an integer makes int.Parse throw.
			Controller.ShowNumber(int.Parse(_levelReference.Id) + 1);

			Controller.Button.onClick.AddListener(OnClick);

			var viewReference = Singleton<GlobalContext>.Instance.ViewReferences.Get<LevelViewReference>()[_levelReference.Id];
			RectTransform.anchorMax = viewReference.IconAnchor;
			// Equal min and max anchors plus zero offsets leave a zero-sized rect pinned at
			// IconAnchor, a fraction of the parent's size; the prefab's pivot and child layout
			// give the icon its visible size.
			RectTransform.anchorMin = viewReference.IconAnchor;
			RectTransform.offsetMax = Vector2.zero;
			RectTransform.offsetMin = Vector2.zero;
		}

		private void OnClick()
		{
			AudioController.PlayClickSound();

			Player player = Singleton<World>.Instance.Player;
			// The level is looked up again from the player by Id at click time, rather than
			// reusing the one passed to the constructor.
			Level level = player.Levels[_levelReference.Id];
			// The check uses the current game's start requirement, not this level's unlock
			// requirement, which only decided how the icon looks.
			if (player.CurrentGame.CurrentGameReference.StartRequirement.Check(
				Singleton<World>.Instance.Player))
			{
				player.CurrentGame.Start(Singleton<World>.Instance.Player, level);
				GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, Singleton<World>.Instance.Player.CurrentGame.CurrentLevel.Id);
			}
			else
			{
				// The buy-lives window is placed on the ancestor six levels above the icon, so
				// this depends on the icon's depth in the map hierarchy; flag false here versus
				// true from the defeat window.
				var buyLivesWindow = new BuyLivesWindow(GameObject.transform.parent.parent.parent.parent.parent.parent, level, false);
				buyLivesWindow.Create();
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			// The click listener is removed after base.Dispose, so it relies on Controller still
			// being reachable at that point.
			Controller.Button.onClick.RemoveListener(OnClick);
		}
	}
}
