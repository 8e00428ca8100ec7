// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.Events) and scene manager
// (UnityEngine.SceneManagement): components that hold what a player would see, buttons and events
// that call their listeners. Nothing is drawn. Not the real engine.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// Listeners set up in a scene (target, method name, optional fixed argument) and ones added in
    /// code. An exception in one listener is logged and the others still run.
    /// </summary>
    public abstract class UnityEventBase {
        private class persistentCall {
            public Object target;
            public string method;
            public object argument;
            public bool hasArgument;
        }

        private List<persistentCall> m_persistent = new List<persistentCall>();
        protected List<Delegate> m_runtime = new List<Delegate>();

        public void AddPersistentListener(Object aTarget, string aMethod) {
            m_persistent.Add(new persistentCall { target = aTarget, method = aMethod });
        }

        public void AddPersistentListener(Object aTarget, string aMethod, object aArgument) {
            m_persistent.Add(new persistentCall { target = aTarget, method = aMethod, argument = aArgument, hasArgument = true });
        }

        internal UnityEventBase cloneMapped(Dictionary<Object, Object> aMap) {
            UnityEventBase copy = (UnityEventBase)MemberwiseClone();
            copy.m_runtime = new List<Delegate>(m_runtime);
            copy.m_persistent = m_persistent.ConvertAll(p => new persistentCall {
                target = aMap.TryGetValue(p.target, out Object mapped) ? mapped : p.target,
                method = p.method, argument = p.argument, hasArgument = p.hasArgument
            });
            return copy;
        }

        protected void invokeAll(object aValue, bool aHasValue, Action<Delegate> aCallRuntime) {
            foreach (persistentCall call in m_persistent.ToArray()) {
                try {
                    if (call.target != null) {
                        EngineHost.invoke(call.target, call.method, call.hasArgument ? call.argument : aValue, call.hasArgument || aHasValue);
                    }
                } catch (Exception e) {
                    Debug.LogException(e);
                }
            }
            foreach (Delegate listener in m_runtime.ToArray()) {
                try {
                    aCallRuntime(listener);
                } catch (Exception e) {
                    Debug.LogException(e);
                }
            }
        }
    }

    public class UnityEvent : UnityEventBase {
        public void AddListener(UnityAction aCall) { m_runtime.Add(aCall); }
        public void Invoke() { invokeAll(null, false, d => ((UnityAction)d)()); }
    }

    public class UnityEvent<T0> : UnityEventBase {
        public void AddListener(UnityAction<T0> aCall) { m_runtime.Add(aCall); }
        public void Invoke(T0 aValue) { invokeAll(aValue, true, d => ((UnityAction<T0>)d)(aValue)); }
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>
        /// The scene is swapped at the end of the frame; objects kept with DontDestroyOnLoad stay.
        /// </summary>
        public static void LoadScene(string aSceneName) {
            EngineHost.loadScene(aSceneName);
        }
    }
}

namespace UnityEngine.UI {
    public class Graphic : MonoBehaviour {
        public Color color = Color.white;
    }

    public class Text : Graphic {
        public string text = string.Empty;
    }

    public class Image : Graphic {
        public enum Type { Simple, Sliced, Tiled, Filled }

        public Sprite sprite;
        public Type type;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic {
    }

    public class Mask : MonoBehaviour {
        public bool showMaskGraphic = true;
    }

    public class Selectable : MonoBehaviour {
        public bool interactable = true;
    }

    public class Button : Selectable {
        public class ButtonClickedEvent : UnityEvent {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable {
        public class ToggleEvent : UnityEvent<bool> {
        }

        private bool m_isOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn {
            get { return m_isOn; }
            set {
                if (m_isOn != value) {
                    m_isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Selectable {
        public class SliderEvent : UnityEvent<float> {
        }

        private float m_value;
        public SliderEvent onValueChanged = new SliderEvent();

        /// <summary>
        /// Unity's Slider clamps the value to its minValue and maxValue, 0 to 1 by default; this
        /// stub has no range and keeps any value.
        /// </summary>
        public float value {
            get { return m_value; }
            set {
                if (m_value != value) {
                    m_value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class RectOffset {
        public int left;
        public int right;
    }

    public class HorizontalLayoutGroup : MonoBehaviour {
        public RectOffset padding = new RectOffset();
    }

    public class AspectRatioFitter : MonoBehaviour {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }

        public AspectMode aspectMode;
        public float aspectRatio = 1f;
    }
}
