/*
 * Inspector slots through which GameplayMenu reaches the level label, star bar and lives display.
 */
using UnityEngine;

namespace Assets.Code.Game.Views.gameplayMenu
{
	public class GameplayMenuController : MonoBehaviour
	{
		public TextMesh LevelText;
		public StarsProgressBarController StarsProgressBarController;
		public LivesController LivesController;
	}
}
