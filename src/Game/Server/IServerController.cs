/*
 * Server access: reads the player's raw data node and saves a Player.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;

namespace Assets.Code.Game.Server
{
	public interface IServerController
	{
		INode GetPlayerNode();

		void SavePlayer(Player player);
	}
}
