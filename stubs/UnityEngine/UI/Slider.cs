// Stand-in for UnityEngine.UI.Slider: a value kept within its range that reports changes; a
// released pointer does nothing more.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public float maxValue
        {
            get { return m_MaxValue; }
            set { m_MaxValue = value; this.value = m_Value; }
        }

        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        protected virtual void Set(float input, bool sendCallback)
        {
            // Unity's Slider also rounds the clamped value when its wholeNumbers option is set;
            // this stub has no such option and only clamps.
            float clamped = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_Value == clamped) return;
            m_Value = clamped;
            if (sendCallback) m_OnValueChanged.Invoke(clamped);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public SliderEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }
    }
}
