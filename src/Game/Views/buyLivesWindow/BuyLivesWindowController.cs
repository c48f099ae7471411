/*
 * Wires the buy-lives window's close, buy and ad buttons to public events and relays the end of
 * the hide animation. The owning view subscribes to these events and decides what each action
 * does.
 */
using System;
using CatVsDog.Purchases;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.buyLivesWindow
{
	public class BuyLivesWindowController : MonoBehaviour
	{
		public event Action OnCloseAction;
		public event Action OnHideComplete;
		public event Action OnBuyAction;
		public event Action OnShowAdAction;
		public AdsManager AdsManager;
		public Animator Animator;

		[SerializeField]
		private Button _closeButton;
		[SerializeField]
		private Button _buyButton;
		[SerializeField]
		private Button _adButton;

		private void Start()
		{
			_closeButton.onClick.AddListener(OnCloseClick);
			_buyButton.onClick.AddListener(OnBuyClick);
			_adButton.onClick.AddListener(OnAdClick);
		}

		private void OnBuyClick()
		{
			if (OnBuyAction != null)
			{
				OnBuyAction();
			}
		}
		private void OnAdClick()
		{
			// The ad button is disabled before the event is raised, so repeated taps cannot
			// request a second ad. Nothing in this class enables it again.
			_adButton.interactable = false;
			if (OnShowAdAction != null)
			{
				OnShowAdAction();
			}
		}

		/// <summary>
		/// No code calls this; an animation event can invoke it by name when the hide animation
		/// ends.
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

		/// <summary>
		/// The listeners added in Start are removed one for one, so the buttons keep no references
		/// to a destroyed component.
		/// </summary>
		private void OnDestroy()
		{
			_closeButton.onClick.RemoveListener(OnCloseClick);
			_buyButton.onClick.RemoveListener(OnBuyClick);
			_adButton.onClick.RemoveListener(OnAdClick);
		}
	}
}
