/*
 * Shows one icon for each enabled meowdifier flag, using a pool of indicators that only grows.
 * SetData first hides every pooled item and group. It then walks all defined flag values except
 * None and All. Each flag fully contained in enabledFlags takes the next pooled indicator in
 * order, and new indicators and groups are instantiated when the pool runs out. Groups hidden at
 * the start come back only when one of their indicators is shown.
 */
using CatQuest.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace CatQuest.Game.Meowdifier.UI
{
    public class MeowdifierListing : MonoBehaviour
    {
        #region Fields
        [SerializeField] private GameObject indicatorPrefab;
        [SerializeField] private GameObject groupPrefab;
        [SerializeField] private Transform indicatorGroup;

        private List<MeowdifierItemGroup> listGroups = new List<MeowdifierItemGroup>();
        /// <summary>
        /// DefaultIndicatorListSize is only the starting capacity; the list grows past it.
        /// </summary>
        private List<MeowdifierItemIndicator> listItems = new List<MeowdifierItemIndicator>(DefaultIndicatorListSize);
        #endregion Fields

        #region Constants
        private const int DefaultIndicatorListSize = 10;
        #endregion Constants

        public void SetData(MewGameFlags enabledFlags)
        {
            //Build a list of the meowdifiers that are turned on.
            for (int i = 0, iMax = listItems.Count; i < iMax; i++)
            {
                listItems[i].Hide();
            }

            for (int i = 0, iMax = listGroups.Count; i < iMax; i++)
            {
                listGroups[i].Hide();
            }

            var enabledItems = new List<MewGameFlags>(DefaultIndicatorListSize);
            // Enum.GetValues returns values sorted by magnitude, so the icons appear in flag-value
            // order.
            var allGameFlagsValues = (MewGameFlags[])Enum.GetValues(typeof(MewGameFlags));
            var index = 0;
            for (int i = 0; i < allGameFlagsValues.Length; i++)
            {
                switch (allGameFlagsValues[i])
                {
                    case MewGameFlags.None:
                        continue;
                    case MewGameFlags.All:
                        continue;
                }
                // The test needs every bit of the flag; with enabledFlags of 1|4, flag 4 passes
                // and flag 2 fails.
                if ((enabledFlags & allGameFlagsValues[i]) == allGameFlagsValues[i])
                {
                    MeowdifierItemIndicator cachedItem = null;
                    MeowdifierItemGroup cachedGroup = null;
                    // Each pass adds one indicator, so this grows the pool until listItems[index]
                    // exists.
                    while (index >= listItems.Count)
                    {
                        //Check all group cachedGroups to see if there's a free group
                        for (int j = 0, jj = listGroups.Count; j < jj; j++)
                        {
                            // There is no break, so the last group with room wins. Hidden pooled
                            // indicators still count toward CurrentChildCount.
                            if (listGroups[j].CurrentChildCount < listGroups[j].maxChildCount)
                            {
                                cachedGroup = listGroups[j];
                            }
                        }
                        //When there's no free group create a new one.
                        if (cachedGroup == null)
                        {
                            var newgroup = Instantiate(groupPrefab, indicatorGroup).GetComponent<MeowdifierItemGroup>();
                            listGroups.Add(newgroup);
                            cachedGroup = newgroup;
                        }
                        cachedItem = Instantiate(indicatorPrefab, cachedGroup.transform).GetComponent<MeowdifierItemIndicator>();
                        cachedItem.ParentGroup = cachedGroup;
                        // New indicators start hidden; only the one at index is shown below.
                        cachedItem.Hide();
                        listItems.Add(cachedItem);
                    }
                    cachedItem = listItems[index];
                    cachedItem.SetItem(allGameFlagsValues[i]);
                    // Also reactivates the parent group that was hidden at the top of SetData.
                    cachedItem.Show();
                    // index counts the indicators shown so far and points at the next pooled one.
                    index++;
                }
            }

        }
    }
}
