/*
 * Runs one play session on a level. Start checks the level's and the game's requirements, gathers
 * the level's candies and deals the first round. SelectElement then scores each pick until the
 * game is won or lost, raising a CurrentGameEvent at each step. Picking a candy not yet chosen
 * moves it from available to selected, while picking one again counts as a mistake. Start must be
 * called before SelectElement, because the lists are created there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Core.References.Candies;
using Assets.Code.Core.References.CurrentGame;
using Assets.Code.Core.Models.levels;
using UnityEngine;

namespace Assets.Code.Core.Models.currentGame
{
    public class CurrentGame : Model
    {
        /// <summary>
        /// Three mistakes lose the game. The same number caps how many unselected candies each
        /// round deals and sets the top star score.
        /// </summary>
        private const int MISTAKES_LIMIT = 3;

        private RawData.INode _serverNode;

        public CurrentGame(References.References<CandyReference> candyReferences, CurrentGameReference currentGameReference,
            RawData.INode serverNode)
            : base()
        {
            _serverNode = serverNode;
            CurrentGameEvent = new CurrentGameEvent();

            CandyReferences = candyReferences;
            CurrentGameReference = currentGameReference;
        }

        public override string Id
        {
            get { return "current_game"; }
        }

        public CurrentGameEvent CurrentGameEvent { get; private set; }

        public Level CurrentLevel { get; private set; }

        public int Round { get; private set; }

        public int MistakesCount { get; private set; }

        public List<CandyReference> SelectedElements { get; private set; }

        public List<CandyReference> AvailableElements { get; private set; }

        public List<CandyReference> RoundElements { get; private set; }

        public CurrentGameReference CurrentGameReference { get; private set; }

        public References.References<CandyReference> CandyReferences { get; private set; }

        public void Start(Player player, Level level)
        {
            if (!CanStart(player, level))
            {
                throw new Exception("Can't start level");
            }

            CurrentLevel = level;
            Round = 0;
            SelectedElements = new List<CandyReference>();
            // Keeps the candy references, in their enumeration order, whose Id appears in the
            // level's candy list.
            AvailableElements = CandyReferences.Where(i => level.Reference.Candies.Contains(i.Id)).ToList();
            RoundElements = new List<CandyReference>();
            MistakesCount = 0;

            // SelectedElements is still empty here, so the first round holds only unselected
            // candies.
            RandomizeAvailableElements();

            CurrentGameEvent.CallStart(level);
        }

        private void RandomizeAvailableElements()
        {
            System.Random rnd = new System.Random();
            // Draws from a copy so AvailableElements stays intact, and removing each drawn item
            // keeps the picks distinct.
            List<CandyReference> availableElements = AvailableElements.Select(i => i).ToList();
            // Example: with 5 available candies 3 are drawn, and with 2 left only 2 are drawn.
            var limit = Mathf.Min(MISTAKES_LIMIT, availableElements.Count);
            for (int i = 0; i < limit; i++)
            {
                CandyReference item = availableElements[rnd.Next(availableElements.Count)];
                availableElements.Remove(item);
                RoundElements.Add(item);
            }
        }

        /// <summary>
        /// Appends every already selected candy to the round. Each round after the first therefore
        /// shows up to three new candies plus all earlier picks.
        /// </summary>
        private void RandomizeInvalidElements()
        {
            foreach (CandyReference item in SelectedElements)
            {
                RoundElements.Add(item);
            }
        }

        public void SelectElement(CandyReference candy)
        {
            // Raised before the pick is scored, so listeners see it ahead of any mistake, win,
            // lose or next-round event.
            CurrentGameEvent.CallSelectElement(CurrentLevel, candy);
            if (SelectedElements.Contains(candy))
            {
                MistakesCount++;
                Mistake();
                // Equality is enough because Start resets the count and each mistake adds one. On
                // the third mistake the round is not rebuilt.
                if (MistakesCount == MISTAKES_LIMIT)
                {
                    Lose();
                }
                else
                {
                    // The round is cleared before NextRound refills it; without this, earlier
                    // entries would pile up.
                    RoundElements.Clear();
                    NextRound();
                }
            }
            else
            {
                RoundElements.Clear();
                AvailableElements.Remove(candy);
                SelectedElements.Add(candy);
                // Example: a level with 4 candies is won on the fourth new pick, when
                // AvailableElements becomes empty.
                if (CheckWin())
                {
                    Win();
                }
                else
                {
                    NextRound();
                }
            }
        }

        private bool CheckWin()
        {
            return AvailableElements.Count == 0;
        }

        private void Win()
        {
            // Stars only rise, so replaying with more mistakes keeps the better score.
            if(CurrentLevel.Stars < Stars)
            {
                CurrentLevel.ChangeStars(Stars);
            }
            CurrentGameEvent.CallWin(CurrentLevel);
        }

        private void Lose()
        {
            // The lose price is charged to the player held by World.
            CurrentGameReference.LosePrice.Pay(Utils.Singleton<Models.World>.Instance.Player);
            CurrentGameEvent.CallLose(CurrentLevel);
        }

        private void Mistake()
        {
            CurrentGameEvent.CallMistake(CurrentLevel);
        }

        private void NextRound()
        {
            Round++;
            RandomizeAvailableElements();
            RandomizeInvalidElements();
            CurrentGameEvent.CallNextRound(CurrentLevel);
        }

        /// <summary>
        /// Example: no mistakes give 3 stars, and two mistakes give 1.
        /// </summary>
        public int Stars
        {
            get { return MISTAKES_LIMIT - MistakesCount; }
        }

        public bool CanStart(Player player, Level level)
        {
            // Both the level's requirement and the game's start requirement must pass; the second
            // is checked against the player held by World.
            return level.Reference.Requirement.Check(player) && CurrentGameReference.StartRequirement.Check(Utils.Singleton<Models.World>.Instance.Player);
        }
    }
}
