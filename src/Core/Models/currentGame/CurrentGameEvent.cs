/*
 * Carries the session events of CurrentGame: start, win, lose, next round, mistake and the
 * selection of a candy, each passing the level being played. Every Call method raises its event
 * only when it has subscribers, so a call with none does nothing instead of throwing
 * NullReferenceException.
 */
using Assets.Code.Core.References.Candies;
using Assets.Code.Core.Models.levels;

namespace Assets.Code.Core.Models.currentGame
{
    public class CurrentGameEvent : Event
    {
        public event System.Action<Level> Start;

        public event System.Action<Level> Win;

        public event System.Action<Level> Lose;

        public event System.Action<Level> NextRound;

        public event System.Action<Level> Mistake;

        /// <summary>
        /// Also passes the picked candy, and is raised before the pick is judged.
        /// </summary>
        public event System.Action<Level, CandyReference> SelectElement;

        public void CallStart(Level level)
        {
            if (Start != null)
            {
                Start(level);
            }
        }

        public void CallWin(Level level)
        {
            if (Win != null)
            {
                Win(level);
            }
        }

        public void CallLose(Level level)
        {
            if (Lose != null)
            {
                Lose(level);
            }
        }

        public void CallNextRound(Level level)
        {
            if (NextRound != null)
            {
                NextRound(level);
            }
        }

        public void CallMistake(Level level)
        {
            if (Mistake != null)
            {
                Mistake(level);
            }
        }

        public void CallSelectElement(Level level, CandyReference candyReference)
        {
            if (SelectElement != null)
            {
                SelectElement(level, candyReference);
            }
        }
    }
}
