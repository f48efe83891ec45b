/*
 * Stand-in for the game engine's (Unity's) UI: UnityEvent listeners (kept as target and method, so
 * a copied object's events call the copy), Text, Image, Button (onClick) and Slider (setting its
 * value calls onValueChanged, as the engine does).
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        List<KeyValuePair<Delegate, Object>> calls = new List<KeyValuePair<Delegate, Object>>();

        /// <summary>A call wired in the scene, as the editor stores one: a method with no argument.</summary>
        public void AddPersistentListener(UnityAction call)
        {
            calls.Add(new KeyValuePair<Delegate, Object>(call, null));
        }

        /// <summary>A call wired in the scene with a fixed object argument.</summary>
        public void AddPersistentListener<T>(UnityAction<T> call, T argument) where T : Object
        {
            calls.Add(new KeyValuePair<Delegate, Object>(call, argument));
        }

        protected void AddCall(Delegate call)
        {
            calls.Add(new KeyValuePair<Delegate, Object>(call, null));
        }

        protected void InvokeCalls(params object[] args)
        {
            foreach (var call in calls.ToList())
            {
                int count = call.Key.Method.GetParameters().Length;
                call.Key.DynamicInvoke(call.Value != null ? new object[] { call.Value } : args.Take(count).ToArray());
            }
        }

        /// <summary>
        /// Runtime listeners added with AddListener are copied and retargeted here too, whereas
        /// Unity's Instantiate copies only the persistent calls.
        /// </summary>
        internal UnityEventBase Copy(Func<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.calls = calls.Select(c => new KeyValuePair<Delegate, Object>(
                c.Key.Target is Object target ? Delegate.CreateDelegate(c.Key.GetType(), map(target), c.Key.Method) : c.Key,
                c.Value != null ? map(c.Value) : null)).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { AddCall(call); }
        public void Invoke() { InvokeCalls(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { AddCall(call); }
        public void Invoke(T0 arg0) { InvokeCalls(arg0); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

    public class Image : Graphic
    {
        [SerializeField] Sprite m_Sprite;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }
    }

    public class Button : Behaviour
    {
        [SerializeField] UnityEvent m_OnClick = new UnityEvent();

        public UnityEvent onClick { get { return m_OnClick; } }
    }

    public class Slider : Behaviour
    {
        [SerializeField] float m_Value;
        [SerializeField] UnityEvent<float> m_OnValueChanged = new UnityEvent<float>();

        public UnityEvent<float> onValueChanged { get { return m_OnValueChanged; } }

        public float value
        {
            get { return m_Value; }
            set
            {
                // The value is clamped to a fixed 0 to 1 here, where Unity uses the slider's
                // minValue and maxValue.
                value = Mathf.Clamp01(value);
                if (value != m_Value)
                {
                    m_Value = value;
                    m_OnValueChanged.Invoke(value);
                }
            }
        }
    }
}
