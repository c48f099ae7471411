using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.gameplayMenu
{
    public class StarsProgressBarController : MonoBehaviour
    {
        [SerializeField]
        private GameObject _star1;
        [SerializeField]
        private GameObject _star2;
        [SerializeField]
        private GameObject _star3;
        [SerializeField]
        private ParticleSystem _star1Particles;
        [SerializeField]
        private ParticleSystem _star2Particles;
        [SerializeField]
        private ParticleSystem _star3Particles;

	    [SerializeField]
        private Image _progressBar; 

        /// <summary>
        /// Fill amount per star count, indexed 0 to 3; a count outside that range throws.
        /// </summary>
        private readonly List<float> STAR_PROGRESS = new List<float>() {0, 0.14f, 0.5f, 1};

        private int _currentStar;

		public void SetStarInstantly(int star)
		{
			_currentStar = star;

			_star1.SetActive(star > 0);
	        _star2.SetActive(star > 1);
	        _star3.SetActive(star > 2);

			_progressBar.fillAmount = STAR_PROGRESS[star];
		}

        public void SetStar(int star)
        {
			StartCoroutine(StarCoroutine(star));
        }

	    private IEnumerator StarCoroutine(int star)
	    {
			// Only losing stars animates; equal or higher counts snap instantly.
			if (star < _currentStar)
			{
				// The particle effect belongs to the star being lost: dropping from 3 uses the
				// third star's particles.
				ParticleSystem particle = _currentStar == 3 ? _star3Particles 
					: _currentStar == 2 ? _star2Particles 
					: _currentStar == 1 ? _star1Particles
					: null;
				// Set before the animation, so a SetStar call during it starts from this count.
				_currentStar = star;

				if (particle != null)
				{
					particle.gameObject.SetActive(true);
				}

				_star1.SetActive(star > 0);
		        _star2.SetActive(star > 1);
		        _star3.SetActive(star > 2);

				float newProgress = STAR_PROGRESS[star];
				float currentProgress = _progressBar.fillAmount;
				// Spread over 60 steps of 1/60 s, about one second; from 0.5 to 0.14 each step
				// subtracts 0.006. Each step sets the fill from the start, so a later call that
				// overlaps this one leaves the bar at its own level.
				float step = (newProgress - currentProgress)/60;
				for (int i = 0; i < 60; i++)
				{	
					_progressBar.fillAmount = currentProgress + step * (i + 1);
					yield return new WaitForSeconds(1f/60);
				}

				// Keeps the particles visible for two seconds before hiding them.
				yield return new WaitForSeconds(2f);

				if (particle != null)
				{
					particle.gameObject.SetActive(false);
				}
			}
			else
			{
				SetStarInstantly(star);
			}
		}


    }
}
