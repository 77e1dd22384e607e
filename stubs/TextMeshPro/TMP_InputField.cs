// Stand-in for TextMeshPro (TMPro): the input field, whose typed line the host sends with the return key.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] SubmitEvent m_OnSubmit = new SubmitEvent();

        public SubmitEvent onSubmit => m_OnSubmit;

        /// <summary>Host input: a line typed into the field and sent with the return key.</summary>
        internal void Type(string line)
        {
            if (IsActive() && IsInteractable())
                m_OnSubmit.Invoke(line);
        }
    }
}
