/*
 * Plays each job end to end through the host. A test writes a save or none, starts the game, then
 * drives it with commands, clicks and waits, and checks the screen dump, the captured log, the
 * save file and the player model. Checks placed between waits see states midway, such as a loading
 * bar at half. The tests share engine singletons, so each one starts the host or resets the engine
 * before it reads anything.
 */
using System.IO;
using System.Linq;
using Assets.Code.Core.Models;
using Assets.Code.Game.Server;
using Assets.Code.Game.Service;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Tests
{
	/// <summary>
	/// One test a job, played through the host.
	/// </summary>
	public class JobTests : GameTest
	{
		[Fact]
		public void FirstStartLoadsIntoTheTutorialLevel()
		{
			// Starts the host without the helper so that the loading bar can be seen after 0.5
			// seconds, before the full 1.2 that Start waits.
			Host.Program.Start(Folder);
			Run("wait 0.5");
			Assert.Contains("_progressBar fill 0.5", Screen);
			Run("wait 0.7");

			var screen = Screen;
			// With no save, the game goes straight into the tutorial level, which has Id "0".
			Assert.Equal(25, Count(screen, "Cell(Clone)"));
			Assert.Equal(3, Count(screen, "] Candy"));
			Assert.Contains("Monster(Clone)", screen);
			Assert.Contains("Text \"Feed Glutton candies!\"", screen);
			Assert.Contains("LevelText \"<size=45>1</size>  level\"", screen);
			Assert.Contains("_text \"5/5\"", screen);
			Assert.Contains("Audio: playing game_music", Log.ToString());
			Assert.Contains("PurchaseManager.Initialize()", Log.ToString());
			Assert.Equal("0", Player.CurrentGame.CurrentLevel.Id);
		}

		[Fact]
		public void StartWithASaveShowsTheMap()
		{
			WriteSave(5);
			Start();

			var screen = Screen;
			// The save has won only level 0, with three stars. So one icon shows three stars, the
			// next is highlighted as playable, and the remaining two are inactive.
			Assert.Equal(4, Count(screen, "LevelIcon(Clone)"));
			Assert.Contains("_text \"1\"", screen);
			Assert.Contains("_text \"4\"", screen);
			Assert.Equal(1, Count(screen, "_star3"));
			Assert.Equal(1, Count(screen, "_highlight"));
			Assert.Equal(2, Count(screen, "_inactive"));
			Assert.Contains("_text \"5/5\"", screen);
			Assert.Contains("_cloud", screen);
			Assert.Contains("Audio: playing game_map_music", Log.ToString());
		}

		[Fact]
		public void ALevelStartsFromTheMapUnlessLocked()
		{
			WriteSave(5);
			Start();

			// Level 3 needs level 2 won, so the click only logs the refusal and the Map stays.
			Run("show", "click 3");
			Assert.Contains("Exception: Can't start level", Log.ToString());
			Assert.Contains("Map", Screen);

			// Map numbers count from 1, so "click 2" opens the level with Id "1", as checked
			// below.
			Run("show", "click 2", "wait 0.5");
			Assert.Contains("_progressBarImage fill 0.5", Screen);
			Run("wait 0.7");
			Assert.Contains("Gameplay(Clone)", Screen);
			Assert.Equal("1", Player.CurrentGame.CurrentLevel.Id);
		}

		[Fact]
		public void WinningALevelSavesItsStarsAndOpensTheNext()
		{
			// Three new candies in a row win the tutorial; the half-second wait lets the win
			// window open before it is read.
			Start();
			PickNew();
			PickNew();
			PickNew();
			Run("wait 0.5");

			var screen = Screen;
			Assert.Contains("TitleText \"You win!\"", screen);
			Assert.Contains("Star3", screen);
			Assert.Contains("\"0\":{\"stars\":3}", SaveFile);

			Click("CloseButton");
			screen = Screen;
			Assert.Equal(4, Count(screen, "LevelIcon(Clone)"));
			Assert.Equal(2, Count(screen, "_inactive"));
			Assert.Equal(3, Player.Levels["0"].Stars);
		}

		[Fact]
		public void ThreeRepeatedCandiesLoseALife()
		{
			WriteSave(5);
			Start();
			// Picks one new candy, then clicks the same one again. That is the first repeat; the
			// bar is checked midway through its fall and again after it settles.
			OpenLevel(2);
			PickNew();
			Click("Candy" + Player.CurrentGame.SelectedElements[0].Id + "(");
			Run("wait 0.5");
			Assert.Contains("_progressBar fill 0.7", Screen);
			Run("wait 1");
			Assert.Contains("_progressBar fill 0.50", Screen);
			Assert.DoesNotContain("_star3\n", Screen);
			PickRepeated();
			Assert.Contains("_progressBar fill 0.14", Screen);
			PickRepeated();
			Run("wait 0.5");

			var screen = Screen;
			Assert.Contains("TitleText \"You lose!\"", screen);
			Assert.Contains("SadMonster", screen);
			Assert.Contains("RetryButton", screen);
			Assert.Contains("_text \"4/5\"", screen);
			Assert.Contains("\"amount\":4", SaveFile);
			Assert.Contains("GameAnalytics: Fail 1", Log.ToString());
			// Three repeats in all were made, and each one plays one Blurp.
			Assert.Equal(3, Count(Log.ToString(), "Audio: sound Blurp"));

			// A second mistake while the bar still falls from the first.
			Click("RetryButton");
			// After the retry, the second repeat comes only 0.5 seconds after the first, while the
			// bar is still falling. The bar must still end at 0.14, the same value the first round
			// reached after two repeats.
			Run("wait 0.6");
			PickNew();
			Click("Candy" + Player.CurrentGame.SelectedElements[0].Id + "(");
			Run("wait 0.5");
			PickRepeated();
			Assert.Contains("_progressBar fill 0.14", Screen);
			Assert.Contains("_star2Particles", Screen);
		}

		[Fact]
		public void RetryRestartsTheLevelWhileLivesLast()
		{
			// Two lives: the first loss leaves one, so Retry restarts at three stars. The second
			// loss leaves none, so Retry opens the buy window over the gameplay.
			WriteSave(2);
			Start();
			OpenLevel(2);
			Lose();
			Click("RetryButton");
			Run("wait 0.6");
			Assert.DoesNotContain("You lose!", Screen);
			Assert.Equal(3, Count(Screen, "] Candy"));
			Assert.Equal(3, Player.CurrentGame.Stars);

			Lose();
			Click("RetryButton");
			Run("wait 0.1");
			Assert.Contains("BuyLivesWindow(Clone)", Screen);
			Assert.Contains("Gameplay(Clone)", Screen);
		}

		[Fact]
		public void LivesAreBoughtByAnAdOrAPaidPurchase()
		{
			// With no lives, opening a level shows the buy window, and an unapproved purchase adds
			// nothing.
			WriteSave(0);
			Start();
			OpenLevel(2);
			Click("_buyButton");
			Assert.Contains("Store: full_lives not paid", Log.ToString());
			Assert.Equal(0, Player.RenewableResources["lives"].Amount);

			Click("_closeButton");
			Run("wait 0.1");
			Assert.DoesNotContain("BuyLivesWindow", Screen);
			Assert.Contains("Map", Screen);

			OpenLevel(2);
			Click("_adButton");
			// While the ad plays, its button can't be clicked again; the life arrives and the
			// level starts after the wait.
			Assert.False(Engine.Click("_adButton"));
			Run("wait 1.2");
			Assert.Contains("Gameplay(Clone)", Screen);
			Assert.Equal(1, Player.RenewableResources["lives"].Amount);

			Lose();
			Click("RetryButton");
			// Approves the purchase, so the buy fills lives to five and restarts the level.
			UnityPurchasing.ApproveNextPurchase();
			Click("_buyButton");
			Run("wait 0.1");
			Assert.Equal(5, Player.RenewableResources["lives"].Amount);
			Assert.Equal(3, Count(Screen, "] Candy"));
		}

		[Fact]
		public void SettingsSwitchesAreKeptAcrossARestart()
		{
			WriteSave(5);
			Start();
			Click("Settings");
			Click("MusicSwitcher");
			Click("SoundSwitcher");
			Assert.False(Object.FindObjectsOfType<AudioSource>().Single().isPlaying);
			Assert.False(AudioController.SoundEnabled);
			Click("SettingsWindow(Clone)/CloseButton");
			Run("wait 0.1");
			Assert.DoesNotContain("SettingsWindow", Screen);

			// Starting again reloads the switches from the player prefs file kept in the same
			// folder.
			Start();
			Click("Settings");
			// Removes carriage returns so that the checked line break matches on any platform.
			Assert.Contains("MusicSwitcher\n        _offGameObject", Screen.Replace("\r", ""));
			Assert.Contains("SoundSwitcher\n        _offGameObject", Screen.Replace("\r", ""));
			Click("MusicSwitcher");
			Assert.True(Object.FindObjectsOfType<AudioSource>().Single().isPlaying);
		}

		[Fact]
		public void TheTutorialLightsOneCandyThenWarnsOfRepeats()
		{
			Start();
			Click("SettingsButton");
			Assert.DoesNotContain("SettingsWindow", Screen);
			Assert.Equal(2, Count(Screen, "(Clone) (dimmed)"));
			var dimmed = Screen.Split('\n').First(i => i.Contains("] Candy") && i.Contains("dimmed"));
			Click(dimmed.Substring(dimmed.IndexOf("Candy"), 7));
			Assert.Empty(Player.CurrentGame.SelectedElements);

			PickNew();
			Assert.Contains("Text \"Must NOT give him the same candies\"", Screen);
			Assert.Contains("Text2 \"Must NOT give him the same candies\"\n", Screen);
			PickRepeated();
			Assert.Contains("Text \"Oh no! Don't give him the same candies!\"", Screen);
		}

		[Fact]
		public void LivesRefillOnePerPeriod()
		{
			// Two 1800-second periods plus 10 seconds: two lives are added to the saved 2, giving
			// 4. The refresh time moves forward by whole periods only.
			var saved = UnixNow() - 2 * 1800 - 10;
			WriteSave(2, saved);
			Start();
			Assert.Contains("_text \"4/5\"", Screen);
			// The part of a period past the last refill counts toward the next one.
			Assert.Equal(saved + 2 * 1800, Player.RenewableResources["lives"].GetNode()["refresh_time"]);
		}

		[Fact]
		public void TheMockServerReadsItsPlayerFromData()
		{
			// Only resets the engine; the host is not started, because the player comes from the
			// mock server's data.
			Engine.Reset(Folder);
			Assets.Code.Core.Utils.Singleton<World>.Instance.Initialize(new MockServerController().GetPlayerNode());
			Assert.Equal(2, Player.Levels["1"].Stars);
			Assert.Equal(4, Player.RenewableResources["lives"].Amount);
		}

		/// <summary>
		/// One new candy followed by three repeats loses the level.
		/// </summary>
		private static void Lose()
		{
			PickNew();
			PickRepeated();
			PickRepeated();
			PickRepeated();
			Run("wait 0.5");
			Assert.Contains("You lose!", Screen);
		}
	}
}
