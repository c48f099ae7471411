/*
 * Component exposing a DarkScreen object reference for the tutorial prefab.
 */
using UnityEngine;

namespace Assets.Code.Game.Views.Gameplay
{
    class TutorialController : MonoBehaviour
    {
        public GameObject DarkScreen;
    }
}
