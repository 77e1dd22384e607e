// Stand-in for the Unity engine (headless): EventSystem (selection, submit and click fed by the host) and raycasters.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        GameObject selected;

        public static EventSystem current => systems.Count > 0 ? systems[0] : null;

        public GameObject currentSelectedGameObject => selected;

        protected override void OnEnable()
        {
            systems.Add(this);
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
        }

        /// <summary>Sends OnDeselect to the old selection and OnSelect to the new one.</summary>
        public void SetSelectedGameObject(GameObject selected)
        {
            if (selected == this.selected)
                return;
            var data = new BaseEventData(this);
            ExecuteEvents.Execute<IDeselectHandler>(this.selected, h => h.OnDeselect(data));
            this.selected = selected;
            ExecuteEvents.Execute<ISelectHandler>(selected, h => h.OnSelect(data));
        }

        /// <summary>Asks every active raycaster (none hits without rendering).</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var raycaster in BaseRaycaster.all.ToArray())
            {
                if (raycaster.IsActive())
                    raycaster.Raycast(eventData, raycastResults);
            }
        }

        /// <summary>Host input: the submit button, sent to the selected object.</summary>
        internal bool SubmitSelected()
        {
            var data = new BaseEventData(this);
            return ExecuteEvents.Execute<ISubmitHandler>(selected, h => h.OnSubmit(data));
        }

        /// <summary>Host input: a left click on the selected object.</summary>
        internal bool ClickSelected()
        {
            return Click(selected);
        }

        /// <summary>Host input: a left click (down, up, click) on the object, or the nearest parent handling it.</summary>
        internal bool Click(GameObject target)
        {
            if (target == null)
                return false;
            var data = new PointerEventData(this) { button = PointerEventData.InputButton.Left };
            ExecuteEvents.ExecuteHierarchy<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            return ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(target, h => h.OnPointerClick(data)) != null;
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        internal static readonly List<BaseRaycaster> all = new List<BaseRaycaster>();

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        protected override void OnEnable()
        {
            all.Add(this);
        }

        protected override void OnDisable()
        {
            all.Remove(this);
        }
    }
}
