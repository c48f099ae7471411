/*
 * One falling candy on the splash: on enable it shows a random candy sprite at its natural size,
 * then each frame moves down and fades until it drops a full parent height, where it destroys
 * itself.
 */
using Assets.Code.Core.Utils;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Service.Splash
{
	[RequireComponent(typeof (Image))]
	public class SplashIconController : MonoBehaviour
	{
		private Image _image;
		private float _parentHeight;
		private RectTransform _rectTransform;
		private static System.Random rnd = new System.Random();

		private void OnEnable()
		{
			_rectTransform = (RectTransform) transform;
			_image = GetComponent<Image>();
			var rndInt = rnd.Next(29);
			var sprite = Instantiate(Resources.Load<Sprite>("LoadingScreens/Sprites/Candies/" + rndInt));
			_rectTransform.sizeDelta = sprite.rect.size;
			_image.sprite = sprite;
		}

		private void OnDisable()
		{
			// The sprite copy made in OnEnable goes with it.
			Destroy(_image.sprite);
		}

		private void Update()
		{
			// The candy falls one parent height per second; RefreshAlpha must first supply that
			// height, or the candy stays still.
			float anchoredY = _rectTransform.anchoredPosition.y - Time.deltaTime*_parentHeight;
			_rectTransform.anchoredPosition = new Vector2(_rectTransform.anchoredPosition.x, anchoredY);
			RefreshAlpha(_parentHeight);
			if (anchoredY < -_parentHeight)
			{
				Destroy(gameObject);
			}
		}

		private float GetAlpha(float parentHeight)
		{
			float anchoredY = Mathf.Abs(_rectTransform.anchoredPosition.y);
			// Alpha is 1 at the top and 0 one height down; with height 1000 and y = -250 it is
			// 0.75.
			return (parentHeight - anchoredY)/parentHeight;
		}

		public void RefreshAlpha(float parentHeight)
		{
			_parentHeight = parentHeight;

			_image.color = new Color(_image.color.r, _image.color.g, _image.color.b, GetAlpha(parentHeight));
		}
	}
}
