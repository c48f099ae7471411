/*
 * Wraps the monster prefab's MonsterController. Success and fail each play a sound and then the
 * matching animator trigger, idle start and stop pass straight through, and CandyTargetPosition
 * gives the world point candies fly to.
 */
using Assets.Code.Game.Service;
using UnityEngine;

namespace Assets.Code.Game.Views.Monster
{
    public class MonsterView : GuiView<MonsterController>
    {
        public MonsterView(Transform parent) : base("Characters/Prefabs/Monster", parent)
        {
        }


        public Vector3 CandyTargetPosition()
        {
            return  Controller.CandyTarget.position;
        }

        public void SuccessAnimation()
        {
            AudioController.PlaySound("Bite");
            Controller.SuccessAnimation();
        }

        public void FailAnimation()
        {
            AudioController.PlaySound("Blurp");
            Controller.FailAnimation();
        }

        public void StopIdleAnimations()
        {
            Controller.StopIdleAnimations();
        }

        public void StartIdleAnimation()
        {
            Controller.StartIdleAnimation();
        }
    }
}
