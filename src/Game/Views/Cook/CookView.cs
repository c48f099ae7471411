/*
 * View of the cook that shows timed speech or thought clouds. A phrase hides the hand and a
 * thought keeps it; after five seconds the cloud closes and the hand returns.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Code.Game.Views.Cook
{
	class CookView : View<CookController>
	{
		public CookView(Transform parent) : base("Characters/Prefabs/Cook", parent)
		{
		}

		public override void Create()
		{
			base.Create();
			Controller.Hand.gameObject.SetActive(true);
			Controller.PhraseCloud.SetActive(false);
			Controller.ThoughtCloud.SetActive(false);
		}

		public void ShowPhrase(string text)
		{
			ShowText(text, Controller.PhraseCloud, true);
		}

		public void ShowThought(string text)
		{
			ShowText(text, Controller.ThoughtCloud, false);
		}

		private void ShowText(string text, GameObject cloud, bool hideHand)
		{
			// Stopping earlier coroutines first keeps an older five-second timer from closing the
			// new cloud early.
			Controller.StopAllCoroutines();
			Controller.StartCoroutine(ShowTextCoroutine(text, cloud, hideHand));
		}

		private IEnumerator ShowTextCoroutine(string text, GameObject cloud, bool hideHand)
		{
			Controller.Text.text = text;
			Controller.Text2.text = text;
			cloud.SetActive(true);
			Controller.Hand.gameObject.SetActive(!hideHand);
			yield return new WaitForSeconds(5f);
			cloud.SetActive(false);
			Controller.Hand.gameObject.SetActive(true);
		}

		public void HidePhrase()
		{
			Controller.StopAllCoroutines();
			Controller.PhraseCloud.SetActive(false);
			Controller.ThoughtCloud.SetActive(false);
			Controller.Hand.gameObject.SetActive(true);
		}

		public override void Dispose()
		{
			// The coroutines run on the controller, so they are stopped before it is disposed.
			Controller.StopAllCoroutines();
			base.Dispose();
		}
	}
}
