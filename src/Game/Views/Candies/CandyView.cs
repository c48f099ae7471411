/*
 * GUI view of one candy, loaded from the prefab named after the candy reference's id. Clicking it
 * selects that candy in the current game, and it can fly off to a point before disposing itself.
 */
using System;
using Assets.Code.Core.References;
using Assets.Code.Core.References.Candies;
using Assets.Code.Core.Utils;
using Assets.Code.Game.ViewReferences;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Code.Game.Views.Candies
{
	public class CandyView : GuiView<CandyController>
	{
		public CandyReference CandyReference { get; private set; }

		public override void Create()
		{
			base.Create();
			Controller.OnMouseDownAction = OnClick;
		}

		private void OnClick()
		{
			// Only a white image accepts clicks; any tint blocks selection.
			if (Controller.Image.color != Color.white)
				return;

			Singleton<Core.Models.World>.Instance.Player.CurrentGame.SelectElement(CandyReference);
		}

		public override void Dispose()
		{
			Controller.OnMouseDownAction = null;
			base.Dispose();
		}

		public CandyView(Transform parent, CandyReference candyReference) : base("Candies/Prefabs/Candy" + candyReference.Id, parent)
		{
			CandyReference = candyReference;
		}

		public const float FLY_ANIMATION = .5f;

		public void Fly(Vector3 to, Action onComplete)
		{
			// The added canvas overrides sorting so the candy draws in the "OverMonster" layer
			// while it flies.
			var canvas = RectTransform.gameObject.AddComponent<Canvas>();
			canvas.overrideSorting = true;
			canvas.sortingLayerName = "OverMonster";
			LeanTween.move(RectTransform.gameObject, to, FLY_ANIMATION).setOnComplete(o =>
			{
				if (onComplete != null)
					onComplete();
				// The view disposes itself after the callback, so it must not be used after a
				// flight.
				Dispose();
			}).setEase(LeanTweenType.easeInCubic);
			LeanTween.rotateZ(RectTransform.gameObject, 180f, FLY_ANIMATION);
		}
	}
}
