/*
 * Forwards clicks on the candy's button to whatever action its view sets and does nothing while
 * none is set; the listener is added in Start and removed in OnDestroy.
 */
using System;
using Assets.Code.Core.References;
using Assets.Code.Core.References.Candies;
using Assets.Code.Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Random = System.Random;

namespace Assets.Code.Game.Views.Candies
{
	public  class CandyController : MonoBehaviour
	{
		public Action OnMouseDownAction;

		public Image Image;
		public Button Button;

		void Start ()
		{
			Button.onClick.AddListener(OnButtonClick);
		}

		private void OnButtonClick()
		{
			if (OnMouseDownAction != null)
			{
				OnMouseDownAction();
			}
		}

		private void OnDestroy()
		{
			Button.onClick.RemoveListener(OnButtonClick);
		}
	}
}
