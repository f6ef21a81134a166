// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): UI components and UnityEvent.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal List<Delegate> persistent = new List<Delegate>(), runtime = new List<Delegate>();

        public void RemoveAllListeners() => runtime.Clear();

        protected IEnumerable<Delegate> calls()
        {
            List<Delegate> all = new List<Delegate>(persistent);
            all.AddRange(runtime);
            foreach (Delegate d in all) if (!(d.Target is Object o) || o != null) yield return d;
        }

        internal UnityEventBase copy(Dictionary<object, object> map)
        {
            UnityEventBase e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
            foreach (Delegate d in persistent) e.persistent.Add(Object.rebind(d, map));
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void AddPersistentListener(UnityAction call) => persistent.Add(call);
        public void Invoke()
        {
            foreach (UnityAction a in calls()) a();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => runtime.Add(call);
        public void AddPersistentListener(UnityAction<T0> call) => persistent.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> a in calls()) a(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// An unset material stays null in this stub, while Unity's Graphic.material returns the
        /// default material when none is assigned.
        /// </summary>
        public Material material { get; set; }
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
    }

    public class Image : Graphic
    {
        Sprite over;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get => over != null ? over : sprite; set => over = value; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
        /// <summary>
        /// When the target graphic is not an Image, this falls back to an Image on the same object.
        /// Unity returns null in that case.
        /// </summary>
        public Image image { get => targetGraphic as Image ?? GetComponent<Image>(); set => targetGraphic = value; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        internal static readonly List<Toggle> all = new List<Toggle>();
        bool state;
        ToggleGroup grp;
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public Toggle()
        {
            all.RemoveAll(t => t.gone);
            all.Add(this);
        }

        public bool isOn
        {
            get => state;
            set
            {
                if (state == value) return;
                state = value;
                if (grp != null && isActiveAndEnabled && (state || !grp.AnyTogglesOn() && !grp.allowSwitchOff))
                {
                    state = true;
                    grp.notify(this);
                }
                onValueChanged.Invoke(state);
            }
        }

        public ToggleGroup group
        {
            get => grp;
            set
            {
                bool changed = grp != value;
                grp = value;
                if (changed && grp != null && state && isActiveAndEnabled) grp.notify(this);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff { get; set; }

        List<Toggle> members()
        {
            List<Toggle> list = new List<Toggle>();
            foreach (Toggle t in Toggle.all) if (t.group == this && !t.gone && t.isActiveAndEnabled) list.Add(t);
            return list;
        }

        public bool AnyTogglesOn() => members().Exists(t => t.isOn);

        internal void notify(Toggle toggle)
        {
            foreach (Toggle t in members()) if (t != toggle) t.isOn = false;
        }
    }

    public class InputField : Selectable
    {
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
        public bool readOnly { get; set; }
    }

    public class Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
            public Sprite image { get; set; }
        }

        public class DropdownEvent : UnityEvent<int> { }
        int index;
        public Text captionText { get; set; }
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get => index;
            set
            {
                if (value == index || options.Count == 0) return;
                index = Mathf.Clamp(value, 0, options.Count - 1);
                RefreshShownValue();
                onValueChanged.Invoke(index);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null) captionText.text = options.Count > 0 ? options[Mathf.Clamp(index, 0, options.Count - 1)].text ?? "" : "";
        }

        public void AddOptions(List<string> texts)
        {
            foreach (string s in texts) options.Add(new OptionData(s));
            RefreshShownValue();
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        float current;
        /// <summary>
        /// Changing minValue or maxValue here leaves value as it is, while Unity re-clamps value
        /// when either bound changes.
        /// </summary>
        public float minValue { get; set; }
        public float maxValue { get; set; } = 1;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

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
    }

    public class HorizontalLayoutGroup : UIBehaviour { }

    public class LayoutElement : UIBehaviour
    {
        public float minHeight { get; set; } = -1;
    }
}
