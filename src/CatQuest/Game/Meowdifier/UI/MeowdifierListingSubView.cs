/*
 * Exposes a MeowdifierListing on an inventory sub-view.
 */
using UnityEngine;

namespace CatQuest.Game.Meowdifier.UI
{
    public class MeowdifierListingSubView : InventorySubViewController
    {
        public MeowdifierListing listing;
    }
}
