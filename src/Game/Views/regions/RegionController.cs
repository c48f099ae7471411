/*
 * Exposes the region prefab's parts to RegionView; the region's height is its Background rect's
 * height, which MapSizeController adds up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.regions
{
	public class RegionController : MonoBehaviour
	{
		public GameObject Background;
		public GameObject UpperBackground;
		public GameObject Levels;
		public AspectRatioFitter AspectRatioFitter;

		public float GetHeight()
		{
			return Background.transform.GetComponent<RectTransform>().rect.height;
		}

	}
}
