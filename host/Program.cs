// The start: a console program that plays Unity's part. It sets up the engine stand-in, loads the
// Loading scene and runs the commands read from standard input, one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Start(null);
			Console.WriteLine("Commands: wait S, show, click N|TEXT, quit");
			string line;
			while ((line = Console.ReadLine()) != null && Execute(line))
			{
			}
		}

		/// <summary>
		/// A fresh engine with the given data folder (null: the default one), at the first frame of
		/// the Loading scene.
		/// </summary>
		public static void Start(string dataFolder)
		{
			Engine.Reset(dataFolder);
			SceneManager.LoadScene("Loading");
			Engine.RunFrames(1);
		}

		/// <summary>
		/// Runs one command, then a frame; false on quit.
		/// </summary>
		public static bool Execute(string line)
		{
			var parts = line.Trim().Split(new[] { ' ' }, 2);
			var argument = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "wait":
					Engine.RunSeconds(float.Parse(argument, CultureInfo.InvariantCulture));
					break;
				case "show":
					Console.Write(Engine.Show());
					break;
				case "click":
					if (!Engine.Click(argument))
						Console.WriteLine("No clickable button " + argument);
					break;
				case "quit":
					return false;
				case "":
					break;
				default:
					Console.WriteLine("Commands: wait S, show, click N|TEXT, quit");
					break;
			}
			Engine.RunFrames(1);
			return true;
		}
	}
}
