/*
 * Each frame it sets this rect's height to the sum of the heights of its child regions. A child
 * without a RegionController adds nothing.
 */
using UnityEngine;

namespace Assets.Code.Game.Views.maps
{
	public class MapSizeController : MonoBehaviour
	{
		private RectTransform _rectTransform;
		private float _height;

		void Start()
		{
			_rectTransform = (RectTransform)transform;
		}

		void Update()
		{
			float height = 0;
			for (int i = 0; i < transform.childCount; i++)
			{
				var region = transform.GetChild(i).GetComponent<regions.RegionController>();
				if (region != null)
				{
					height += region.GetHeight();
				}
			}

			// Approximately skips writing sizeDelta when only float noise differs; an x of 0 in
			// sizeDelta leaves the width set by the anchors.
			if (!Mathf.Approximately(height, _height))
			{
				_rectTransform.sizeDelta = new Vector2(0, height);
			}
			_height = height;
		}
	}
}
