/*
 * Holds indicator children up to a capacity that MeowdifierListing checks, and toggles its own
 * visibility.
 */
using UnityEngine;

namespace CatQuest.Game.Meowdifier.UI
{
    public class MeowdifierItemGroup : MonoBehaviour
    {
        public int maxChildCount;
        /// <summary>
        /// Counts every child transform, whether active or hidden.
        /// </summary>
        public int CurrentChildCount => transform.childCount;

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
