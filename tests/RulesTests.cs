/*
 * Checks the game's rules directly, with no host commands or waits. Each test builds a World from
 * a player JSON text and the shipped data, then calls the model's methods and checks the values
 * they return.
 */
using System.Linq;
using Assets.Code.Core.Factories;
using Assets.Code.Core.Models;
using Assets.Code.Core.RawData;
using Assets.Code.Core.References;
using Assets.Code.Core.References.Levels;
using Assets.Code.Core.References.RenewableResources;
using Assets.Code.Core.Utils;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The rules the jobs rest on, through the game's classes built from the shipped data and a
	/// player node of JSON text.
	/// </summary>
	public class RulesTests : GameTest
	{
		/// <summary>
		/// Resets the engine before each load, so every JSON text gets a fresh World and player.
		/// </summary>
		private Player Load(string playerJson)
		{
			Engine.Reset(Folder);
			Singleton<World>.Instance.Initialize(new Node(fastJSON.JSON.Parse(playerJson)));
			return Player;
		}

		[Fact]
		public void ALevelStartsOnlyWhenUnlockedAndWithALife()
		{
			// One star on level 0 unlocks level 1 but not level 2.
			var player = Load("{\"levels\":{\"0\":{\"stars\":1}}}");
			Assert.True(player.CurrentGame.CanStart(player, player.Levels["1"]));
			Assert.False(player.CurrentGame.CanStart(player, player.Levels["2"]));

			// With zero lives, even an unlocked level can't start, and the lose price can't be
			// paid.
			player = Load("{\"levels\":{\"0\":{\"stars\":1}},\"renewable_resources\":{\"lives\":{\"amount\":0}}}");
			Assert.False(player.CurrentGame.CanStart(player, player.Levels["1"]));
			Assert.False(player.CurrentGame.CurrentGameReference.LosePrice.Check(player));
		}

		[Fact]
		public void StarsNeverDropOnAWorseReplay()
		{
			var player = Load("{\"levels\":{\"0\":{\"stars\":3}}}");
			var game = player.CurrentGame;
			game.Start(player, player.Levels["0"]);
			game.SelectElement(game.RoundElements[0]);
			// Selecting the same candy again is one mistake; the loop then picks every remaining
			// new candy to finish the round.
			game.SelectElement(game.SelectedElements[0]);
			while (game.AvailableElements.Count > 0)
				game.SelectElement(game.AvailableElements.First(i => game.RoundElements.Contains(i)));

			Assert.Equal(2, game.Stars);
			// The game scores 2 stars, but the level keeps its earlier 3.
			Assert.Equal(3, player.Levels["0"].Stars);
		}

		[Fact]
		public void LivesRefillUpToTheMaximumAndIncrementHasNoCap()
		{
			// Three periods have passed, which would add three lives to 3, but the refill stops at
			// 5. Increment then goes past that cap to 10.
			var lives = Load("{\"renewable_resources\":{\"lives\":{\"amount\":3,\"refresh_time\":" + (UnixNow() - 3 * 1800) + "}}}")
				.RenewableResources["lives"];
			Assert.Equal(5, lives.Amount);
			lives.Increment(5);
			Assert.Equal(10, lives.Amount);
		}

		[Fact]
		public void FactoryPicksTheTypeByItsTypeKey()
		{
			var factory = Singleton<FactoryStorage>.Instance;
			Assert.IsType<LevelRequirement>(factory.Build<Requirement>(new Node(fastJSON.JSON.Parse("{\"type\":\"level\",\"level\":\"0\"}"))));
			Assert.IsType<RenewableResourcePrice>(factory.Build<Price>(new Node(fastJSON.JSON.Parse("{\"type\":\"renewable_resource\",\"resource\":\"lives\",\"amount\":1}"))));
			// An unknown type key gives the base Requirement instead of failing.
			Assert.IsType<Requirement>(factory.Build<Requirement>(new Node(fastJSON.JSON.Parse("{\"type\":\"unknown\"}"))));
		}

		[Fact]
		public void AnUnknownReferenceIsNull()
		{
			Load("{}");
			// The shipped data has no level "9", and the lookup returns null without throwing.
			Assert.Null(Singleton<World>.Instance.ReferencesStorage.Get<LevelReference>()["9"]);
		}
	}
}
