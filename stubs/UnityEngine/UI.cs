// Stand-in for Unity's UI controls (UnityEngine.UI) and events (UnityEngine.Events). A scene
// wires a control to a component's method as a persistent listener, which Instantiate moves to
// the clone of that component.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public abstract class UnityEventBase
    {
        sealed class Listener
        {
            public Object target;
            public string method;
            public object[] args;
        }

        List<Listener> listeners = new List<Listener>();

        /// <summary>A listener as the scene file holds it: target, method name and fixed arguments (none: the event's own).</summary>
        public void AddPersistentListener(Object target, string method, params object[] args)
        {
            listeners.Add(new Listener { target = target, method = method, args = args });
        }

        protected void Fire(params object[] dynamic)
        {
            foreach (var l in listeners.ToList())
            {
                if (l.target == null) continue;
                var args = l.args.Length > 0 ? l.args : dynamic;
                var m = l.target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == l.method && x.GetParameters().Length == args.Length)
                    ?? l.target.GetType().GetMethod(l.method, Type.EmptyTypes);
                try
                {
                    m.Invoke(l.target, m.GetParameters().Length == 0 ? null : args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.Log(e.InnerException);
                }
            }
        }

        internal UnityEventBase CloneFor(Dictionary<Object, Object> map)
        {
            var copy = (UnityEventBase)MemberwiseClone();
            copy.listeners = listeners.Select(l => new Listener { target = (Object)Engine.Remap(l.target, map), method = l.method, args = l.args }).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void Invoke()
        {
            Fire();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            Fire(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;

        /// <summary>A plain measure: a fixed width for each character.</summary>
        public float preferredWidth
        {
            get { return text.Length * 14f; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class ToggleGroup : Behaviour { }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] bool m_IsOn;

        /// <summary>Setting it fires onValueChanged on a change; turning one on turns the rest of its group off.</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && group != null)
                {
                    foreach (var t in Engine.Walk(false).SelectMany(g => g.components.OfType<Toggle>()).ToList())
                    {
                        if (t != this && t.group == group) t.isOn = false;
                    }
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0;
        public float maxValue = 1;
        [SerializeField] float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                value = Math.Clamp(value, minValue, maxValue);
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scene loading; the scripts name the namespace and call nothing in it.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Playables
{
    /// <summary>Timeline playback; the scripts name the namespace and call nothing in it.</summary>
    public class PlayableDirector : Behaviour { }
}
