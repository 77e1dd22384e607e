/*
 * Shows one meowdifier icon from the database. Show also reveals the parent group, because
 * MeowdifierListing hides groups and items separately.
 */
using CatQuest.Data;
using UnityEngine;
using UnityEngine.UI;

namespace CatQuest.Game.Meowdifier.UI
{
    public class MeowdifierItemIndicator : MonoBehaviour
    {
        #region Properties
        public MeowdifierItemGroup ParentGroup { get; set; }
        #endregion Properties

        [SerializeField] private Image modIcon;

        public void SetItem(MewGameFlags item)
        {
            var itementry = MeowdifierDatabase.Instance.GetEntry(item);
            modIcon.sprite = itementry.icon;
            // Resizes the image to the sprite's own pixel size.
            modIcon.SetNativeSize();
        }

        public void Show()
        {
            gameObject.SetActive(true);
            // ParentGroup must already be assigned, as MeowdifierListing does when it creates the
            // indicator.
            ParentGroup.Show();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
