/*
 * A selectable list row for one meowdifier. SetItem stores the row's index and flag and fills in
 * the localized name and description, the theme color and the icon from MeowdifierDatabase.
 * SetState shows or hides the tick mark. A left click or the Sort input action calls Submit, which
 * dispatches this row through OnMenuItemSubmit so the owning menu can read Index and Item.
 * Pointer-enter is forwarded to the inherited relay. OnSelected shows or hides the cached button
 * hint, so FirstTimeInit must run first.
 */
using Gardaro.Localization;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CatQuest.Data;

namespace CatQuest.Game.Meowdifier.UI
{
    public class MeowdifiersSelectListItem : InventoryMenuItem
    {
        /// <summary>
        /// Listeners receive the row itself, not the flag, and read Index and Item from it.
        /// </summary>
        public Relay<MeowdifiersSelectListItem> OnMenuItemSubmit = new Relay<MeowdifiersSelectListItem>();

        #region SerializedFields
        [SerializeField] private Button button;
        [SerializeField] private TextMeshProUGUI tmp;
        [SerializeField] private TextMeshProUGUI modName;
        [SerializeField] private TextMeshProUGUI modDesc;
        [SerializeField] private Image modIcon;
        [SerializeField] private GameObject refTick;

        [SerializeField] private float transitionDuration;
        #endregion SerializedFields

        #region Fields
        private ButtonHint buttonHint;
        #endregion Fields

        #region Properties
        public int Index => index;
        private int index;

        public MewGameFlags Item => item;
        private MewGameFlags item;
        #endregion Properties

        #region MonoBehaviour
        private void OnEnable()
        {
            // Handlers follow OnEnable and OnDisable, so rows hidden through Hide stop getting
            // pointer events.
            button.OnPointerClickAsRelay().AddListener(button_OnPointerClick);
            button.OnPointerEnterAsRelay().AddListener(button_OnPointerEnter);
            button.OnPointerExitAsRelay().AddListener(button_OnPointerExit);
        }

        private void OnDisable()
        {
            button.OnPointerClickAsRelay().RemoveListener(button_OnPointerClick);
            button.OnPointerEnterAsRelay().RemoveListener(button_OnPointerEnter);
            button.OnPointerExitAsRelay().RemoveListener(button_OnPointerExit);
        }
        #endregion MonoBehaviour

        #region Call-backs
        private void button_OnPointerEnter(PointerEventData pointerEventData)
        {
            // Forwards hover to the inherited relay, which the owning menu can use to move
            // selection.
            OnPointerEnterRelay.Dispatch(pointerEventData);
        }
        private void button_OnPointerExit(PointerEventData pointerEventData)
        {
        }
        private void button_OnPointerClick(PointerEventData pointerEventData)
        {
            if (pointerEventData.button == PointerEventData.InputButton.Left)
            {
                Submit();
            }
        }
        #endregion Call-backs

        public void FirstTimeInit()
        {
            // Caches the hint, including an inactive one; OnSelected depends on this having run.
            buttonHint = GetComponentInChildren<ButtonHint>(true);
        }

        public void SetItem(int index, MewGameFlags item)
        {
            this.index = index;
            this.item = item;
            var itemEntry = MeowdifierDatabase.Instance.GetEntry(item);
            //Setup text
            modName.Translate(itemEntry.modNameTerm);
            // The theme color is applied only to the name, not to the description.
            modName.color = itemEntry.themeColor;
            modDesc.Translate(itemEntry.modDescTerm);
            //Setup icon
            modIcon.sprite = itemEntry.icon;
            modIcon.SetNativeSize();
        }

        public void SetState(bool active)
        {
            // This only changes the visual tick; the stored item is unchanged.
            refTick.SetActive(active);
        }

        public override void UpdateView()
        {
        }

        public override bool HandleInput(int playerId, UIInputActions action)
        {
            switch (action)
            {
                // The Sort action, not Submit, picks this row. Returning true marks the input as
                // handled; any other action returns false so the caller can handle it.
                case UIInputActions.Sort:
                    Submit();
                    return true;
            }

            return false;
        }

        private void Submit()
        {
            OnMenuItemSubmit.Dispatch(this);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void OnSelected(bool selected)
        {
            if (selected)
            {
                buttonHint.Show();
                // Passes -1, the same value the confirmation panel uses when no listening player
                // is set.
                buttonHint.UpdateView(overridePlayerID: -1);
            }
            else
            {
                buttonHint.Hide();
            }
        }
    }
}
