/*
 * Shows or hides a single swipe-hint object on request, doing nothing when no object is assigned.
 */
using UnityEngine;

namespace GameplayScripts
{
    public class GameplayTutorialManager : MonoBehaviour
    {
        [SerializeField] private GameObject _swipingGameObject;

        public GameObject SwipingGameObject
        {
            get => _swipingGameObject;
            set => _swipingGameObject = value;
        }


        public void StartSwiping()
        {
            // Unity's object truth test is false for both null and destroyed objects, so either
            // case is skipped.
            if (SwipingGameObject)
            {
                SwipingGameObject.SetActive(true);
            }
        }

        public void StopSwiping()
        {
            if (SwipingGameObject)
            {
                SwipingGameObject.SetActive(false);
            }
        }
    }
}
