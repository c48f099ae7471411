using System;
using System.IO;
using System.Linq;
using Assets.Code.Core.Models;
using Assets.Code.Core.Utils;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Drives the game as a player does: the host's start and commands, in a fresh engine with its
	/// own data folder, the log caught from the console.
	/// </summary>
	public abstract class GameTest : IDisposable
	{
		private readonly TextWriter _console = Console.Out;

		protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;
		protected readonly StringWriter Log = new StringWriter();

		protected GameTest()
		{
			Console.SetOut(Log);
		}

		protected static Player Player
		{
			get { return Singleton<World>.Instance.Player; }
		}

		protected static string Screen
		{
			get { return Engine.Show(); }
		}

		protected string SaveFile
		{
			get { return File.ReadAllText(Path.Combine(Folder, "savedGame.gd")); }
		}

		/// <summary>
		/// A save where the tutorial level is won, which turned music and sound on, and the player
		/// has the given lives.
		/// </summary>
		protected void WriteSave(int lives, int refreshTime = 0)
		{
			File.WriteAllText(Path.Combine(Folder, "playerprefs.json"), "{\"music_on\":1,\"sound_on\":1}");
			File.WriteAllText(Path.Combine(Folder, "savedGame.gd"), "{\"levels\":{\"0\":{\"stars\":3}},\"renewable_resources\":{\"lives\":{\"amount\":" + lives
				+ ",\"refresh_time\":" + (refreshTime == 0 ? UnixNow() : refreshTime) + "}}}");
		}

		protected static int UnixNow()
		{
			return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		protected void Start()
		{
			Host.Program.Start(Folder);
			Run("wait 1.2");
		}

		protected static void Run(params string[] commands)
		{
			foreach (var command in commands)
				Host.Program.Execute(command);
		}

		protected static void Click(string button)
		{
			Assert.True(Engine.Click(button), "no clickable " + button);
			Run("wait 0");
		}

		/// <summary>
		/// Opens level number N (from 1) from the Map.
		/// </summary>
		protected static void OpenLevel(int number)
		{
			Run("show", "click " + number, "wait 1.2");
		}

		protected static void PickNew()
		{
			var game = Player.CurrentGame;
			Click("Candy" + game.RoundElements.First(i => game.AvailableElements.Contains(i)).Id + "(");
			Run("wait 1");
		}

		protected static void PickRepeated()
		{
			var game = Player.CurrentGame;
			Click("Candy" + game.RoundElements.First(i => game.SelectedElements.Contains(i)).Id + "(");
			Run("wait 1");
		}

		protected static int Count(string text, string part)
		{
			return text.Split(part).Length - 1;
		}

		public void Dispose()
		{
			Console.SetOut(_console);
			Directory.Delete(Folder, true);
		}
	}
}
