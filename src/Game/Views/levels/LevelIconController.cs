/*
 * Drives one level icon on the map. It switches between active and inactive looks, highlights the
 * icon, lights up to three stars and shows the level number, and it exposes the button that the
 * owning view listens to.
 */
using Assets.Code.Core.References.Levels;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.levels
{
	public class LevelIconController : MonoBehaviour
	{
		[SerializeField]
		private GameObject _active;
		[SerializeField]
		private GameObject _inactive;
		[SerializeField]
		private GameObject _highlight;
		[SerializeField]
		private GameObject _starsBackground;
		[SerializeField]
		private GameObject _star1;
		[SerializeField]
		private GameObject _star2;
		[SerializeField]
		private GameObject _star3;
		[SerializeField]
		private Text _text;

		public Button Button;
		
		public void Initialize(LevelReference levelReference)
		{
		}

		/// <summary>
		/// Active and inactive are exclusive and the stars background follows enable. The highlight
		/// depends only on last, so a locked icon can still be highlighted.
		/// </summary>
		public void Enable(bool enable, bool last)
		{
			_active.SetActive(enable);
			_inactive.SetActive(!enable);
			_highlight.SetActive(last);
			_starsBackground.SetActive(enable);
		}

		public void ShowStars(int stars)
		{
			// The star thresholds match the complete window: 1 star lights only _star1, and 3 or
			// more light all three.
			_star1.SetActive(stars > 0);
			_star2.SetActive(stars > 1);
			_star3.SetActive(stars > 2);
		}

		public void ShowNumber(int levelNumber)
		{
			_text.text = levelNumber.ToString();
		}
	}
}
