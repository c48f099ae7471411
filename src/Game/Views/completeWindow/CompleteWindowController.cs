/*
 * Holds the scene references for the level-complete window, which serves both wins and losses. It
 * forwards clicks on either close button and the end of the hide animation as OnCloseAction and
 * OnHideComplete.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.completeWindow
{
	public class CompleteWindowController : MonoBehaviour
	{
		public event Action OnCloseAction;
		public event Action OnHideComplete;

		public Text TitleText;
		public Text ScoreText;
		public Text CloseText;
		public Button CloseButton;
		public GameObject Stars;
		public GameObject Star1;
		public GameObject Star2;
		public GameObject Star3;

		public Animator Animator;

		public GameObject SadMonster;
		public GameObject StarsBackground;
		public GameObject LooseButtons;
		public Button RetryButton;
		public Button LooseCloseButton;

		[SerializeField]
		private RectTransform _window;

		/// <summary>
		/// The property is write-only. It changes only the window's height and keeps its current
		/// width; for example, a value of 881 gives a rect of the current width by 881.
		/// </summary>
		public int Height
		{
			set { _window.sizeDelta = new Vector2(_window.rect.width, value); }
		}

		void Start()
		{
			CloseButton.onClick.AddListener(OnCloseClick);
			// The normal close button and the loss-layout close button both lead to the same
			// handler, so subscribers cannot tell which one was pressed.
			LooseCloseButton.onClick.AddListener(OnCloseClick);
		}

		/// <summary>
		/// No code calls this; an animation event is expected to call it by name when the hide
		/// animation finishes.
		/// </summary>
		private void HideCompleteAnimationEvent()
		{	
			if (OnHideComplete != null)
			{
				OnHideComplete();
			}
		}

		private void OnCloseClick()
		{	
			if (OnCloseAction != null)
			{
				OnCloseAction();
			}
		}

		private void OnDestroy()
		{
			CloseButton.onClick.RemoveListener(OnCloseClick);
			LooseCloseButton.onClick.RemoveListener(OnCloseClick);
		}

	}
}
