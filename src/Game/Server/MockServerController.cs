/*
 * Supplies player data parsed from the JSON loaded for the Data/mock reference; SavePlayer only
 * logs a message, so nothing is written.
 */
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;

using Assets.Code.Core.Utils.Parsers;
using Assets.Code.Core.References;
using UnityEngine;

namespace Assets.Code.Game.Server
{
	public class MockServerController : IServerController
	{
		public INode GetPlayerNode()
		{
			string data = ReferenceLoader.Load("Data/mock");
			var node = new Node(new JsonParser().Parse(data));

			return node;
		}

		public void SavePlayer(Player player)
        {
            Debug.Log("mock can't be saved");
        }
	}
}
