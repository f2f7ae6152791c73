// Stand-in for Unity's engine (not the engine): UnityEvent/UnityEvent<T> (the scene's wiring) and the UI components - Graphic, Image, Text, Selectable, Button, Toggle, ToggleGroup, Slider, InputField.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy();
    }

    public class UnityEvent : UnityEventBase
    {
        private List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke() => calls.ToList().ForEach(c => c());

        internal override UnityEventBase Copy() => new UnityEvent { calls = new List<UnityAction>(calls) };
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0) => calls.ToList().ForEach(c => c(arg0));

        internal override UnityEventBase Copy() => new UnityEvent<T0> { calls = new List<UnityAction<T0>>(calls) };
    }
}

namespace UnityEngine.UI
{
    // The base of the UI components: an object given one has a RectTransform.
    public abstract class UIBehaviour : MonoBehaviour
    {
        // Active in the hierarchy and enabled.
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    // Setting isOn fires onValueChanged when it changes; turning one of a group on turns the others off first.
    public class Toggle : Selectable
    {
        private bool on;
        public Graphic graphic;
        public ToggleGroup group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (on && group != null)
                {
                    foreach (Toggle other in group.ActiveToggles().ToList())
                    {
                        if (other != this)
                        {
                            other.isOn = false;
                        }
                    }
                }
                onValueChanged.Invoke(on);
            }
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        // The toggles of this group that are on, in creation order.
        public IEnumerable<Toggle> ActiveToggles() =>
            Engine.all.SelectMany(go => go.components.OfType<Toggle>()).Where(t => t.group == this && t.isOn && !t.IsDestroyed).ToList();
    }

    // value is kept within minValue..maxValue; onValueChanged fires when it changes.
    public class Slider : Selectable
    {
        private float current, min, max = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float minValue
        {
            get => min;
            set
            {
                min = value;
                this.value = current;
            }
        }

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                this.value = current;
            }
        }

        public float value
        {
            get => current;
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    // Setting text fires onValueChanged when it changes (as typing would).
    public class InputField : Selectable
    {
        private string current = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        public string text
        {
            get => current;
            set
            {
                value ??= "";
                if (value != current)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
