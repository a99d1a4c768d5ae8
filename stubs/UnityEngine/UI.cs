// Stand-in for Unity (not Unity's code): the UI components and events that src/ calls, and the
// namespaces that src/ only names in using lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        internal override string State() => $"Canvas enabled={enabled}";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener's exception is printed and the others still run.</summary>
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList())
            {
                try { call(arg0); }
                catch (Exception e) { Host.Print(e); }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        internal override string State() => $"Text \"{text?.Replace("\n", "\\n")}\" {color} enabled={enabled}";
    }

    public class Image : Graphic
    {
        internal override string State() => $"Image {color} enabled={enabled}";
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
        internal override string State() => $"Toggle isOn={isOn}";
    }

    public class InputField : Behaviour
    {
        public string text = "";
        internal override string State() => $"InputField \"{text}\"";
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        /// <summary>Kept within minValue..maxValue; a change calls the listeners.</summary>
        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        internal override string State() => $"Slider value={current}";
    }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int current;

        /// <summary>A different value calls the listeners.</summary>
        public int value
        {
            get => current;
            // Stores any int as given; Unity's Dropdown clamps the value to the range of its
            // options, while here an index past the list is kept and passed to the listeners.
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        /// <summary>Empties the list and sets the value back to 0 without calling the listeners.</summary>
        public void ClearOptions()
        {
            options.Clear();
            current = 0;
        }

        public void AddOptions(List<string> texts) => options.AddRange(texts.Select(t => new OptionData(t)));

        internal override string State() => $"Dropdown value={current} options=[{string.Join("|", options.Select(o => o.text))}]";
    }
}

namespace UnityEngine.SceneManagement { static class Placeholder { } }
namespace UnityEngine.EventSystems { static class Placeholder { } }
namespace UnityEngine.Networking { static class Placeholder { } }
namespace UnityEngine.UI.Extensions { static class Placeholder { } }
namespace UnityEngine.UI.Extensions.ColorPicker { static class Placeholder { } }
namespace RuntimeHandle { static class Placeholder { } }
