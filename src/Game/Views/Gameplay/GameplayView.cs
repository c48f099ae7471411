/*
 * Builds the gameplay screen and keeps it in step with the current game's events. Create lays out
 * a 5x5 grid of cells, places one candy per round element on randomly chosen free cells, and
 * creates the monster and cook views. It then subscribes to the game events, which Dispose removes
 * again. A Mistake only sets a flag; the following NextRound reads it to choose the poisoned or
 * eating animation, in which the selected candy flies to the monster before the candies are dealt
 * again. Win and Lose play the same animations, then hide the monster and open a victory or defeat
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using Assets.Code.Core.References.Candies;
using Assets.Code.Core.Utils;
using Assets.Code.Game.Service;
using Assets.Code.Game.Views.Candies;
using Assets.Code.Game.Views.completeWindow;
using Assets.Code.Game.Views.Cook;
using Assets.Code.Game.Views.Monster;
using Assets.Code.Game.Views.Settings;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.Gameplay
{
    public class GameplayView : GuiView<GameplayController>
    {
        public GameplayView(Transform parent) : base("Gameplay/Prefabs/Gameplay", parent)
        {
        }

        private Player _player;
        private List<GameObject> _cells = new List<GameObject>();
        /// <summary>
        /// Free cells for the current deal: a fresh copy of _cells that GetRandomCell shrinks with
        /// each pick.
        /// </summary>
        private List<GameObject> _availableCells;
        /// <summary>
        /// Seeded from the current millisecond, so cell layouts vary between runs.
        /// </summary>
        private System.Random _cellRandom = new System.Random(DateTime.Now.Millisecond);
        private readonly List<CandyView> _candies = new List<CandyView>();
        private MonsterView _monsterView;
        private CookView _cookView;
        private bool _isMistake;
        /// <summary>
        /// Set by the SelectElement event and used to find the candy view that flies to the
        /// monster.
        /// </summary>
        private CandyReference _selectedCandy;

        public override void Create()
        {
            base.Create();
            // Read before RefreshCandies, which takes the round elements from the player's current
            // game.
            _player = Singleton<World>.Instance.Player;
            DrawCells();
            RefreshCandies();
            _monsterView = new MonsterView(GameObject.transform);
            _monsterView.Create();
            _cookView = new CookView(GameObject.transform);
            _cookView.Create();
            _player.CurrentGame.CurrentGameEvent.NextRound += OnNextRound;
            _player.CurrentGame.CurrentGameEvent.Mistake += OnMistake;
            _player.CurrentGame.CurrentGameEvent.Lose += OnLose;
            _player.CurrentGame.CurrentGameEvent.Win += OnWin;
            _player.CurrentGame.CurrentGameEvent.SelectElement += OnSelectElement;
            _player.CurrentGame.CurrentGameEvent.Start += Retry;
            Controller.SettingsButton.onClick.AddListener(OnSettingsClick);
        }

        private void DrawCells()
        {
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 5; j++)
                {
                    GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("Gameplay/Prefabs/Cell"));
                    RectTransform transform = (RectTransform) obj.transform;
                    transform.SetParent(Controller.Cells, false);
                    transform.localScale = Vector3.one;
                    // Columns step by a 130 cell plus a 5 gap from an offset of 65: j = 0 gives x
                    // 65 and j = 4 gives 65 + 4 * 135 = 605. Rows use i the same way for y.
                    transform.anchoredPosition = new Vector2(65 + (j*(130+5)), 65 + (i * (130+5)));
                    _cells.Add(obj);
                }
            }
        }

        private void OnMistake(Level level)
        {
            // Only flags the mistake; the choice of animation waits for the NextRound event.
            _isMistake = true;
        }

        private void OnNextRound(Level level)
        {
            if (_isMistake)
            {
                ShowMistakeAnimation(RefreshCandies);
                // Cleared once the animation is started, so the next round defaults to success.
                _isMistake = false;
            }
            else
            {
                ShowSuccessAnimation(RefreshCandies);
            }
        }

        private void ShowSuccessAnimation(Action onComplete)
        {
            
            ShowCandyAnimation(MonsterEating, onComplete);
        }

        private void ShowMistakeAnimation(Action onComplete)
        {
            ShowCandyAnimation(MonsterPoisoned, onComplete);
        }

        private void MonsterEating()
        {
            _monsterView.SuccessAnimation();
        }

        private void MonsterPoisoned()
        {
            _monsterView.FailAnimation();
        }

        private void ShowCandyAnimation(Action monsterAnimation, Action onComplete)
        {
            // The monster reacts 0.3 s after the candy starts flying, while onComplete waits for
            // the flight to end.
            LeanTween.delayedCall(0.3f, () =>
                {
                    if (monsterAnimation != null)
                        monsterAnimation();
                }
            );
            // Picks the view whose CandyReference equals _selectedCandy, so SelectElement must
            // have fired for an element of the current deal.
            var candy = _candies.Find(i => i.CandyReference == _selectedCandy);
            candy.Fly(_monsterView.CandyTargetPosition(), () =>
            {
                if (onComplete != null)
                    onComplete();
            });
        }

        private void Retry(Level level)
        {
            RefreshCandies();
            // Reactivates the monster that OnWin or OnLose hid.
            _monsterView.GameObject.SetActive(true);
            _monsterView.StartIdleAnimation();
        }

        private void RefreshCandies()
        {
            DisposeCandies();
            // A fresh copy of all 25 cells, so each deal can use every cell and no two candies
            // share one.
            _availableCells = _cells.Select(i => i).ToList();
            // Each element takes its own cell, so a round can hold at most 25 elements.
            foreach (CandyReference element in _player.CurrentGame.RoundElements)
            {
                var view = new CandyView(GetRandomCell(), element);
                view.Create();
                _candies.Add(view);
            }
        }

        private Transform GetRandomCell()
        {
            // Next(n) returns values from 0 to n-1, so every free cell can be picked.
            var index = _cellRandom.Next(_availableCells.Count);
            GameObject cell = _availableCells[index];
            // Removing the cell keeps later picks in this deal off it.
            _availableCells.RemoveAt(index);
            return cell.transform;
        }

        private void OnSelectElement(Level level, CandyReference candy)
        {
            AudioController.PlaySound("Combo 01");
            _selectedCandy = candy;
        }

        private void OnSettingsClick()
        {
            // Settings stay closed in the tutorial until TutorialView reaches step 1.
            if (Assets.Code.Core.Utils.Singleton<World>.Instance.Player.IsTutorial() &&
                TutorialView.Step < 1)
                return;

            var settingsWindow = new SettingsWindow(GameObject.transform);
            settingsWindow.Create();
        }

        private void OnWin(Level level)
        {
            // Stopped first, so Update fires no blink or idle triggers during the final animation.
            _monsterView.StopIdleAnimations();
            ShowSuccessAnimation(() =>
            {
                _monsterView.GameObject.SetActive(false);
                var victoryWindow = new VictoryWindow(GameObject.transform);
                victoryWindow.Create();
            });
        }

        private void OnLose(Level level)
        {
            _monsterView.StopIdleAnimations();
            ShowMistakeAnimation(() =>
            {
                _monsterView.GameObject.SetActive(false);
                var defeatWindow = new DefeatWindow(GameObject.transform);
                defeatWindow.Create();
            });
            // Cleared because Lose plays the poisoned animation itself; a flag left by the losing
            // Mistake would otherwise pick the poisoned animation at the next NextRound.
            _isMistake = false;
        }

        private void DisposeCandies()
        {
            foreach (var candy in _candies)
            {
                candy.Dispose();
            }
            _candies.Clear();
        }

        public Image GetRandomCandy()
        {
            // Returns the first candy view's image, not a random one; First throws when no candies
            // are placed.
            return _candies.First().Controller.Image;
        }

        public void ShowPhrase(string phrase)
        {
            _cookView.ShowPhrase(phrase);
        }

        public override void Dispose()
        {
            // base.Dispose destroys the gameplay GameObject; the candies, monster and cook views
            // and the cells are disposed separately below.
            base.Dispose();
            DisposeCandies();
            // Removes exactly the handlers that Create added.
            _player.CurrentGame.CurrentGameEvent.NextRound -= OnNextRound;
            _player.CurrentGame.CurrentGameEvent.Mistake -= OnMistake;
            _player.CurrentGame.CurrentGameEvent.Lose -= OnLose;
            _player.CurrentGame.CurrentGameEvent.Win -= OnWin;
            _player.CurrentGame.CurrentGameEvent.SelectElement -= OnSelectElement;
            _player.CurrentGame.CurrentGameEvent.Start -= Retry;
            Controller.SettingsButton.onClick.RemoveListener(OnSettingsClick);
            _monsterView.Dispose();
            _cookView.Dispose();
            foreach (var obj in _cells)
            {
                UnityEngine.Object.Destroy(obj);
            }
        }

        public CookController GetCook()
        {
            return _cookView.Controller;
        }

        public MonsterController GetMonster()
        {
            return _monsterView.Controller;
        }
    }
}
