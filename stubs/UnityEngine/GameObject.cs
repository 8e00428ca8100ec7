// Stand-in for the Unity engine's GameObject, Transform and RectTransform: an object tree where
// every transform is a RectTransform. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_isAsset;
        private readonly RectTransform m_transform;

        public string tag = "Untagged";

        public GameObject(string aName) {
            name = aName;
            m_transform = new RectTransform();
            m_transform.m_gameObject = this;
            m_transform.m_awoken = true;
            m_components.Add(m_transform);
            EngineHost.addRoot(this);
        }

        public Transform transform { get { return m_transform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy {
            // Position, rotation and scale of parents never affect activity, but as in Unity any
            // inactive ancestor makes the whole subtree inactive.
            get { return !m_destroyed && m_activeSelf && (m_transform.m_parent == null || m_transform.m_parent.m_gameObject.activeInHierarchy); }
        }

        public void SetActive(bool aValue) {
            if (m_activeSelf == aValue) {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_activeSelf = aValue;
            if (wasActive != activeInHierarchy) {
                EngineHost.activityChanged(this, !wasActive);
            }
        }

        public T AddComponent<T>() where T : Component {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type aType) {
            Component component = (Component)Activator.CreateInstance(aType);
            component.m_gameObject = this;
            m_components.Add(component);
            EngineHost.componentAdded(component);
            return component;
        }

        public T GetComponent<T>() {
            foreach (Component c in m_components) {
                if (c is T found) {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>() {
            List<T> result = new List<T>();
            foreach (Component c in m_components) {
                if (c is T found) {
                    result.Add(found);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Searches this object first, then its active children depth first.
        /// </summary>
        public T GetComponentInChildren<T>() {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() {
            List<T> result = new List<T>();
            if (activeInHierarchy || m_isAsset) {
                collect(this, result);
            }
            return result.ToArray();
        }

        private static void collect<T>(GameObject aObject, List<T> aResult) {
            aResult.AddRange(aObject.GetComponents<T>());
            foreach (Transform child in aObject.m_transform.m_children) {
                if (child.m_gameObject.m_activeSelf) {
                    collect(child.m_gameObject, aResult);
                }
            }
        }

        public void SendMessage(string aMethodName, object aValue = null) {
            foreach (Component c in m_components.ToArray()) {
                if (c is Behaviour) {
                    // A message that no component handles is silently dropped, whereas Unity's
                    // default SendMessage logs an error that it has no receiver.
                    EngineHost.send(c, aMethodName, aValue, aValue != null);
                }
            }
        }

        public static GameObject Find(string aName) {
            foreach (GameObject go in EngineHost.hierarchy(false)) {
                // Only the object's own name is compared, so a "parent/child" path never matches,
                // whereas Unity's GameObject.Find walks such a path.
                if (go.name == aName) {
                    return go;
                }
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string aTag) {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject go in EngineHost.hierarchy(false)) {
                // A tag that is not defined gives an empty array in this stub, unlike Unity, which
                // throws a UnityException.
                if (go.tag == aTag) {
                    result.Add(go);
                }
            }
            return result.ToArray();
        }

        public static GameObject FindWithTag(string aTag) {
            GameObject[] all = FindGameObjectsWithTag(aTag);
            return all.Length > 0 ? all[0] : null;
        }
    }

    public class Transform : Component {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position {
            // World position is the plain sum of local positions up the chain; parent rotation and
            // scale are ignored, whereas Unity applies them.
            get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
            set { localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Transform parent { get { return m_parent; } }

        /// <summary>
        /// Keeps the world position, as the engine does by default.
        /// </summary>
        public void SetParent(Transform aParent) {
            Vector3 world = position;
            if (m_parent != null) {
                m_parent.m_children.Remove(this);
            } else {
                EngineHost.removeRoot(m_gameObject);
            }
            m_parent = aParent;
            if (aParent != null) {
                aParent.m_children.Add(this);
            } else {
                EngineHost.addRoot(m_gameObject);
            }
            position = world;
        }

        public Transform GetChild(int aIndex) {
            return m_children[aIndex];
        }

        /// <summary>
        /// Looks at direct children, inactive ones too; "a/b" walks down one level per name.
        /// </summary>
        public Transform Find(string aName) {
            Transform current = this;
            foreach (string part in aName.Split('/')) {
                current = current.m_children.Find(c => c.m_gameObject.name == part);
                if (current == null) {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string aName) {
            return Find(aName);
        }

        public void Rotate(Vector3 aEulerAngles) {
            eulerAngles = eulerAngles + aEulerAngles;
        }

        public void RotateAround(Vector3 aPoint, Vector3 aAxis, float aAngle) {
            position = Quaternion.AngleAxis(aAngle, aAxis) * (position - aPoint) + aPoint;
            eulerAngles = eulerAngles + aAxis.normalized * aAngle;
        }
    }

    public class RectTransform : Transform {
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        public Rect rect {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }
    }
}
