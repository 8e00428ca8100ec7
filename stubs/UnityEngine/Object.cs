// Stand-in for the Unity engine's object model (UnityEngine.Object, Component, Behaviour,
// MonoBehaviour, ScriptableObject): only what the game's scripts call. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Object {
        internal bool m_destroyed;
        private string m_name;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        /// <summary>
        /// A destroyed object compares equal to null, as in the engine.
        /// </summary>
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.m_destroyed;
            bool bNull = b is null || b.m_destroyed;
            if (aNull || bNull) {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static implicit operator bool(Object aObject) {
            return aObject != null;
        }

        public override bool Equals(object aOther) {
            return aOther is Object o ? this == o : (aOther == null && m_destroyed);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// Unity's ToString adds the type in parentheses after the name; this stub gives the name
        /// alone.
        /// </summary>
        public override string ToString() {
            return name;
        }

        internal Object cloneShallow() {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object aObject) {
            EngineHost.destroyLater(aObject);
        }

        public static void DestroyImmediate(Object aObject) {
            EngineHost.destroyNow(aObject);
        }

        public static void DontDestroyOnLoad(Object aObject) {
            EngineHost.keepOnLoad(aObject);
        }

        /// <summary>
        /// Unity copies any Object and applies the rotation; this stub casts aOriginal to
        /// GameObject, so other kinds throw, and it ignores aRotation.
        /// </summary>
        public static Object Instantiate(Object aOriginal, Vector3 aPosition, Quaternion aRotation) {
            return EngineHost.instantiate((GameObject)aOriginal, aPosition);
        }

        public static T FindObjectOfType<T>() where T : Object {
            foreach (GameObject go in EngineHost.hierarchy(false)) {
                T found = go.GetComponent<T>();
                if (found != null) {
                    return found;
                }
            }
            return null;
        }
    }

    public class Component : Object {
        internal GameObject m_gameObject;
        internal bool m_awoken;
        internal bool m_started;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component {
        private bool m_enabled = true;
        internal bool m_enableSent;

        public bool enabled {
            get { return m_enabled; }
            set {
                if (m_enabled == value) {
                    return;
                }
                m_enabled = value;
                if (m_awoken && !m_destroyed && m_gameObject.activeInHierarchy) {
                    EngineHost.setEnabledState(this, value);
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        public static void print(object aMessage) {
            Debug.Log(aMessage);
        }

        public Coroutine StartCoroutine(string aMethodName) {
            return EngineHost.startCoroutine(this, aMethodName, (IEnumerator)EngineHost.invoke(this, aMethodName, null, false));
        }

        public Coroutine StartCoroutine(string aMethodName, object aValue) {
            return EngineHost.startCoroutine(this, aMethodName, (IEnumerator)EngineHost.invoke(this, aMethodName, aValue, true));
        }

        public Coroutine StartCoroutine(IEnumerator aRoutine) {
            return EngineHost.startCoroutine(this, null, aRoutine);
        }

        public void StopCoroutine(string aMethodName) {
            EngineHost.stopCoroutine(this, aMethodName);
        }
    }

    public class ScriptableObject : Object {
        /// <summary>
        /// Unity's CreateInstance also calls Awake and OnEnable on the new object; this stub only
        /// runs the constructor.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() {
            return new T();
        }
    }

    public class Coroutine {
        internal MonoBehaviour m_owner;
        internal string m_name;
        internal IEnumerator m_routine;
        internal object m_wait;
        internal double m_resumeTime;
        internal int m_frame;
        internal bool m_done;
    }

    public class YieldInstruction {
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal float m_seconds;

        public WaitForSeconds(float aSeconds) {
            m_seconds = aSeconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute {
        public RequireComponent(Type aType) {
        }
    }
}
