/*
 * Singleton holding the view references and the file-backed server controller, and saving the
 * player through that controller whenever the current game reports a win or a loss.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Server;
using Assets.Code.Game.ViewReferences;

namespace Assets.Code.Game.Service
{
	public class GlobalContext : Singleton<GlobalContext>
	{
		public ViewReferencesStorage ViewReferences { get; private set; }
		public IServerController ServerController { get; private set; }

		public void Initialize()
		{
			ViewReferences = new ViewReferencesStorage();
			ServerController = new FileServerController();
		}

		public void InitializeSaving(Player player)
		{
			// Each call adds another pair of handlers, so a second call saves twice per result.
			player.CurrentGame.CurrentGameEvent.Win += Refresh;
			player.CurrentGame.CurrentGameEvent.Lose += Refresh;
		}

		private void Refresh(Level obj)
		{
			ServerController.SavePlayer(Singleton<Core.Models.World>.Instance.Player);
		}
	}
}
