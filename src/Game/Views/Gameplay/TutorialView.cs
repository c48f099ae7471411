/*
 * Runs the tutorial's phrase steps over the gameplay screen. Each step saves the colour of every
 * SpriteRenderer, Image and TextMesh found in the scene and dims it to grey. It then restores the
 * colour of one candy, the cook with its hand, cloud and texts, and the monster, and has the cook
 * say the phrase. Step 0 starts in the constructor. NextRound clears the dimming and moves step 0
 * to 1, and a Mistake at step 1 moves to step 2.
 */
using System.Collections.Generic;
using Assets.Code.Core.Models;
using Assets.Code.Core.Models.levels;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Code.Game.Views.Gameplay
{
    class TutorialView : GuiView<TutorialController>
    {
        private readonly Player _player;
        

        /// <summary>
        /// Static and shared by all instances; SettingsButton and GameplayView block the settings
        /// window while it is below 1.
        /// </summary>
        public static int Step { get; private set; }

        public TutorialView(Transform parent, Player player, GameplayView gameplayView) : base("Gameplay/Prefabs/Tutorial", parent)
        {
            _player = player;
            _gameplayView = gameplayView;
            _player.CurrentGame.CurrentGameEvent.Mistake += OnMistake;
            _player.CurrentGame.CurrentGameEvent.NextRound += OnNextRound;
            // Needs gameplayView already created with its candies placed, since step 0 at once
            // reads a candy image and the cook and monster controllers.
            NextStep(0);
        }

        public void NextStep(int step)
        {
            Step = step;
            // Steps other than 0, 1 and 2 only set Step and show nothing.
            switch (step)
            {
                case 0:
                    ShowPhrase("Feed Glutton\ncandies!");
                    break;
                case 1:
                    ShowPhrase("Must NOT give him\nthe same candies");
                    break;
                case 2:
                    ShowPhrase("Oh no!\nDon't give him\nthe same candies!");
                    break;
            }
        }

        private void ShowPhrase(string phrase)
        {
            DarkAll(new Color(0.5f, 0.5f, 0.5f));
            var image = _gameplayView.GetRandomCandy();
            // Indexed directly, so this image and the cook and monster sprites must have been
            // recorded by DarkAll, or a KeyNotFoundException is thrown; the hand, cloud and texts
            // are checked first.
            image.color = _imageColors[image];
            _gameplayView.ShowPhrase(phrase);
            var cook = _gameplayView.GetCook();
            cook.SpriteRenderer.color = _spriteColors[cook.SpriteRenderer];
            var hand = cook.Hand.GetComponent<SpriteRenderer>();
            if (_spriteColors.ContainsKey(hand))
                hand.color = _spriteColors[hand];
            
            var cloud = cook.PhraseCloud.GetComponent<SpriteRenderer>();
            if (_spriteColors.ContainsKey(cloud))
                cloud.color = _spriteColors[cloud];
            
            //Text
            var text = cook.Text.GetComponent<TextMesh>();
            if (_textColors.ContainsKey(text))
                text.color = _textColors[text];
            //Text - end
            
            var text2 = cook.Text2.GetComponent<TextMesh>();
            if (_textColors.ContainsKey(text2))
                text2.color = _textColors[text2];

            var monster = _gameplayView.GetMonster();
            monster.SpriteRenderer.color = _spriteColors[monster.SpriteRenderer];
        }

        /// <summary>
        /// Colours saved by DarkAll, keyed by component, so LightAll can restore them.
        /// </summary>
        private Dictionary<SpriteRenderer, Color> _spriteColors = new Dictionary<SpriteRenderer, Color>(); 
        private Dictionary<Image, Color> _imageColors = new Dictionary<Image, Color>(); 
        private Dictionary<TextMesh, Color> _textColors = new Dictionary<TextMesh, Color>(); 
        private GameplayView _gameplayView;

        private void DarkAll(Color color)
        {
            // Undoes any earlier dimming first; otherwise the grey would be saved as the colour to
            // restore.
            LightAll();
            var sprites = GameObject.FindObjectsOfType<SpriteRenderer>();
            var images = GameObject.FindObjectsOfType<Image>();
            var texts = GameObject.FindObjectsOfType<TextMesh>();
            foreach (var image in sprites)
            {
                _spriteColors[image] = image.color;
                image.color = color;
            }
            foreach (var image in images)
            {
                _imageColors[image] = image.color;
                image.color = color;
            }
            foreach (var text in texts)
            {
                _textColors[text] = text.color;
                text.color = color;
            }
        }

        private void LightAll()
        {
            foreach (KeyValuePair<Image, Color> image in _imageColors)
            {
                // Skips components destroyed since they were saved, which Unity's == reports as
                // null.
                if (image.Key == null)
                    continue;

                image.Key.color = image.Value;
            }

            foreach (KeyValuePair<SpriteRenderer, Color> image in _spriteColors)
            {
                if (image.Key == null)
                    continue;
                
                image.Key.color = image.Value;
            }
            
            foreach (KeyValuePair<TextMesh, Color> image in _textColors)
            {
                if (image.Key == null)
                    continue;
                
                image.Key.color = image.Value;
            }
            // Emptied after restoring, so a second LightAll does nothing.
            _imageColors.Clear();
            _spriteColors.Clear();
            _textColors.Clear();
        }

        private void OnMistake(Level obj)
        {
            if (Step == 1)
            {
                NextStep(2);
            }
        }

        private void OnNextRound(Level obj)
        {
            // Restores colours before the step check, so from step 1 on each new round leaves the
            // screen undimmed.
            LightAll();
            if (Step == 0)
            {
                NextStep(1);
            }
        }

        public override void Dispose()
        {
            _player.CurrentGame.CurrentGameEvent.Mistake -= OnMistake;
            _player.CurrentGame.CurrentGameEvent.NextRound -= OnNextRound;
        }
    }
}
