/*
 * Holds the scene's cell container and settings button for the gameplay view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.Gameplay
{
	public class GameplayController : MonoBehaviour
	{
		public Transform Cells;

        public Button SettingsButton;
	}
}
