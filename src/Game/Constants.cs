/*
 * Shared integer timing constants for the splash and start delays.
 */
namespace Assets.Code.Game
{
	public class Constants
	{
		#region Time
		
		public const int SPLASH_DELAY = 1;
		public const int START_DELAY = 1;


		#endregion


	}
}
