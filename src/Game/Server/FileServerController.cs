/*
 * Stores player data as one JSON file, savedGame.gd, under Unity's persistent data path. Loading
 * parses that file into a Node, or returns a Node over an empty dictionary when no file exists.
 * Saving serializes the player's node with fastJSON and replaces the whole file.
 */
using System.Collections.Generic;

using System.IO;
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;
using Assets.Code.Core.Utils.Parsers;
using UnityEngine;

namespace Assets.Code.Game.Server
{
    public class FileServerController : IServerController
    {
        private static string FileName { get { return Application.persistentDataPath + "/savedGame.gd"; } }

        public INode GetPlayerNode()
        {
            if (File.Exists(FileName))
            {
                string dataAsJson = File.ReadAllText(FileName);
                return new Node(new JsonParser().Parse(dataAsJson));
            }

            return new Node(new Dictionary<string, object>());
        }

        public void SavePlayer(Player player)
        {
            File.WriteAllText(FileName, Serialize(player.GetNode()));
        }

        private string Serialize(Dictionary<string, object> node)
        {
            return fastJSON.JSON.ToJSON(node);
        }
    }
}
