/*
 * Builds the map region from view reference "0". It copies the background and optional upper
 * background sprites and sizes the region to the background's aspect ratio. It then adds one level
 * icon per listed level, highlighting the next level to play, and adds clouds if the region has
 * them. Dispose destroys the clouds, the sprite copies and every icon it created.
 */
using System;
using System.Collections.Generic;
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.References.Levels;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using Assets.Code.Game.ViewReferences;
using Assets.Code.Game.Views.levels;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Assets.Code.Game.Views.regions
{
	public class RegionView : GuiView<RegionController>
	{
		private GameObject _clouds;

		private readonly List<IDisposable> _levelIcons = new List<IDisposable>();

		public RegionView(Transform parent) : base("Regions/Prefabs/Region", parent) {}

		public override void Create()
		{
			base.Create();

			var references = Singleton<GlobalContext>.Instance.ViewReferences.Get<RegionViewReference>();
			// Only the region keyed "0" is ever built.
			var viewReference = references["0"];
			var sprite = Object.Instantiate(Resources.Load<Sprite>(viewReference.Background));
			
			// The aspect ratio is width over height; for example, a 1080 by 2160 sprite gives 0.5,
			// so the region's height follows its width.
			Controller.AspectRatioFitter.aspectRatio = sprite.rect.width/sprite.rect.height;
			Controller.Background.GetComponent<Image>().sprite = sprite;

			// With no upper background named, the object is hidden instead of keeping the prefab's
			// sprite.
			if(!string.IsNullOrEmpty(viewReference.UpperBackground))
				Controller.UpperBackground.GetComponent<Image>().sprite = Object.Instantiate(Resources.Load<Sprite>(viewReference.UpperBackground));
			else
				Controller.UpperBackground.SetActive(false);

			Level previousLevel = null;
			foreach (var levelReference in viewReference.Levels)
			{
				var levelRef = Singleton<World>.Instance.ReferencesStorage.Get<LevelReference>()[levelReference];
				var level = Singleton<World>.Instance.Player.Levels[levelReference];

				// An icon is highlighted when its level has no stars and the previous level has
				// some; the first level is highlighted if it has none. For stars 3, 2, 0, 0, only
				// the third icon is highlighted.
				bool isLast = level.Stars == 0;
				if (previousLevel != null)
				{
					isLast = isLast && previousLevel.Stars > 0;
				}

				// The level is fetched again by the reference's Id; levelRef comes from the
				// references storage using the same key.
				var v = new LevelIconView(Singleton<World>.Instance.Player.Levels[levelRef.Id], Controller.Levels.transform, 

					isLast);
				v.Create();
				_levelIcons.Add(v);
				previousLevel = level;
			}

			if (viewReference.HasClouds)
			{
				// The clouds are parented to the region without keeping world position, so they
				// take the region's layout space.
				_clouds = Object.Instantiate(Resources.Load<GameObject>("Regions/Prefabs/Clouds"));
				_clouds.transform.SetParent(Controller.transform, false);
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			Object.Destroy(_clouds);
			// The sprite copies made in Create go with the view.
			Object.Destroy(Controller.Background.GetComponent<Image>().sprite);
			Object.Destroy(Controller.UpperBackground.GetComponent<Image>().sprite);
			foreach (var levelIcon in _levelIcons)
			{
				// Each icon removes its own click listener when disposed.
				levelIcon.Dispose();
			}
		}
	}
}
