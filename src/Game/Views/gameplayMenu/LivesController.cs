/*
 * Shows a renewable resource as "amount/maximum", for example "3/5", and redraws it every frame.
 */
using Assets.Code.Core.Models.renewableResources;
using UnityEngine;

namespace Assets.Code.Game.Views.gameplayMenu
{
	public class LivesController : MonoBehaviour
	{
		[SerializeField]
		private TextMesh _text;

		/// <summary>
		/// This stays null until SetLives is called; until then Refresh draws nothing and the text
		/// keeps its prefab value.
		/// </summary>
		private RenewableResource _lives;

		public void SetLives(RenewableResource lives)
		{
			_lives = lives;
			Refresh();
		}

		private void Refresh()
		{
			if (_lives != null)
			{
				DrawLives(_lives.Amount, _lives.Reference.Maximum);
			}
		}

		private void DrawLives(int current, int max)
		{
			_text.text = current + "/" + max;
		}

		private void Update()
		{
			// Reading the resource each frame lets changes such as regained lives show without
			// anyone calling SetLives again.
			Refresh();
		}
	}
}
