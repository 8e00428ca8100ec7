// Stand-in for the Unity engine's player loop and scene manager: scenes built by registered
// builders, lifecycle messages by name, coroutines, Destroy and frames on a simulated clock.
// The host side (registerScene, start, frame, runFor, click, setSlider, quit) is what the engine
// itself would do for a player; example/ and the tests drive it. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine {
    public static class EngineHost {
        /// <summary>
        /// Every frame advances Time.time and Time.deltaTime by exactly this amount, whereas
        /// Unity's frame time varies from frame to frame.
        /// </summary>
        public const float KFRAMETIME = 0.05f;

        private class sceneData {
            public string name;
            public readonly List<GameObject> roots = new List<GameObject>();
        }

        private static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        private static sceneData s_active = new sceneData();
        private static sceneData s_kept = new sceneData();
        private static List<Component> s_pending = new List<Component>();
        private static readonly List<Object> s_destroyQueue = new List<Object>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static bool s_building;
        private static string s_sceneToLoad;
        private static double s_time;
        private static int s_frame;

        public static bool running { get; private set; }
        public static string sceneName { get { return s_active.name; } }

        public static void registerScene(string aName, Action aBuilder) {
            s_builders[aName] = aBuilder;
        }

        /// <summary>
        /// Starts the game: PlayerPrefs from aPersistentDataPath, then the first scene.
        /// </summary>
        public static void start(string aFirstScene, string aPersistentDataPath) {
            if (running) {
                quit();
            }
            s_kept = new sceneData();
            s_active = new sceneData();
            s_coroutines.Clear();
            s_destroyQueue.Clear();
            iTween.clear();
            s_time = 0;
            s_frame = 0;
            Time.time = 0f;
            Application.persistentDataPath = aPersistentDataPath;
            PlayerPrefs.load();
            running = true;
            loadNow(aFirstScene);
        }

        /// <summary>
        /// Sends OnApplicationQuit, destroys every object, then writes PlayerPrefs.
        /// </summary>
        public static void quit() {
            if (!running) {
                return;
            }
            foreach (Component c in liveComponents()) {
                send(c, "OnApplicationQuit", null, false);
            }
            foreach (GameObject root in s_active.roots.Concat(s_kept.roots).ToArray()) {
                destroyNow(root);
            }
            s_coroutines.Clear();
            iTween.clear();
            PlayerPrefs.Save();
            running = false;
        }

        public static void runFor(float aSeconds) {
            int frames = Math.Max(1, (int)Math.Round(aSeconds / KFRAMETIME));
            for (int i = 0; i < frames; i++) {
                frame();
            }
        }

        public static void frame() {
            s_frame++;
            s_time += KFRAMETIME;
            Time.time = (float)s_time;
            Time.deltaTime = KFRAMETIME;
            foreach (Component c in liveComponents()) {
                if (!c.m_started && c.m_awoken && runnable(c)) {
                    c.m_started = true;
                    send(c, "Start", null, false);
                }
            }
            // Only Start and Update are sent each frame; Unity's player loop also calls
            // FixedUpdate and LateUpdate, which this host never sends.
            foreach (Component c in liveComponents()) {
                if (c.m_started && runnable(c)) {
                    send(c, "Update", null, false);
                }
            }
            iTween.step(KFRAMETIME);
            foreach (Coroutine co in s_coroutines.ToArray()) {
                if (co.m_done) {
                    continue;
                }
                if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy) {
                    co.m_done = true;
                    s_coroutines.Remove(co);
                } else if (ready(co)) {
                    advance(co);
                }
            }
            endOfFrame();
        }

        /// <summary>
        /// A player's click at a screen point (default: the object's position) on the first active
        /// object of that name that takes it: an enabled, interactable Button whose raycast filters
        /// accept the point, or Toggle.
        /// </summary>
        public static bool click(string aName, Vector2? aPoint = null) {
            bool clicked = false;
            foreach (GameObject go in hierarchy(false)) {
                if (go.name != aName) {
                    continue;
                }
                Toggle toggle = go.GetComponent<Toggle>();
                Button button = go.GetComponent<Button>();
                if (toggle != null && toggle.isActiveAndEnabled && toggle.interactable) {
                    toggle.isOn = !toggle.isOn;
                    clicked = true;
                    break;
                }
                if (button != null && button.isActiveAndEnabled && button.interactable && hits(go, aPoint ?? (Vector2)go.transform.position)) {
                    button.onClick.Invoke();
                    clicked = true;
                    break;
                }
            }
            frame();
            return clicked;
        }

        public static bool setSlider(string aName, float aValue) {
            GameObject go = GameObject.Find(aName);
            Slider slider = go != null ? go.GetComponent<Slider>() : null;
            if (slider != null) {
                slider.value = aValue;
            }
            frame();
            return slider != null;
        }

        private static bool hits(GameObject aObject, Vector2 aPoint) {
            foreach (ICanvasRaycastFilter filter in aObject.GetComponents<ICanvasRaycastFilter>()) {
                if (filter is Behaviour b && !b.enabled) {
                    continue;
                }
                try {
                    if (!filter.IsRaycastLocationValid(aPoint, Camera.main)) {
                        return false;
                    }
                } catch (Exception e) {
                    Debug.LogException(e);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every object of the loaded scene and the kept objects, parents before children.
        /// </summary>
        public static List<GameObject> hierarchy(bool aIncludeInactive) {
            List<GameObject> result = new List<GameObject>();
            foreach (GameObject root in s_active.roots.Concat(s_kept.roots).ToArray()) {
                walk(root, aIncludeInactive, result);
            }
            return result;
        }

        private static void walk(GameObject aObject, bool aIncludeInactive, List<GameObject> aResult) {
            if (aObject.m_destroyed || (!aIncludeInactive && !aObject.m_activeSelf)) {
                return;
            }
            aResult.Add(aObject);
            foreach (Transform child in aObject.transform.m_children.ToArray()) {
                walk(child.gameObject, aIncludeInactive, aResult);
            }
        }

        private static List<Component> liveComponents() {
            List<Component> result = new List<Component>();
            foreach (GameObject go in hierarchy(false)) {
                foreach (Component c in go.m_components) {
                    if (c is Behaviour) {
                        result.Add(c);
                    }
                }
            }
            return result;
        }

        private static bool runnable(Component aComponent) {
            return !aComponent.m_destroyed && aComponent.gameObject.activeInHierarchy && (!(aComponent is Behaviour b) || b.enabled);
        }

        /// <summary>
        /// Takes an object tree out of every scene: an asset such as a prefab, never found or woken.
        /// </summary>
        public static GameObject makeAsset(GameObject aRoot) {
            if (aRoot.transform.parent != null) {
                aRoot.transform.SetParent(null);
            }
            removeRoot(aRoot);
            markAsset(aRoot);
            return aRoot;
        }

        private static void markAsset(GameObject aObject) {
            aObject.m_isAsset = true;
            foreach (Transform child in aObject.transform.m_children) {
                markAsset(child.gameObject);
            }
        }

        internal static void addRoot(GameObject aObject) {
            s_active.roots.Add(aObject);
        }

        internal static void removeRoot(GameObject aObject) {
            s_active.roots.Remove(aObject);
            s_kept.roots.Remove(aObject);
        }

        internal static void keepOnLoad(Object aObject) {
            GameObject go = aObject as GameObject ?? ((Component)aObject).gameObject;
            while (go.transform.parent != null) {
                go = go.transform.parent.gameObject;
            }
            if (s_active.roots.Remove(go)) {
                s_kept.roots.Add(go);
            }
        }

        internal static void loadScene(string aName) {
            s_sceneToLoad = aName;
        }

        private static void loadNow(string aName) {
            foreach (GameObject root in s_active.roots.ToArray()) {
                destroyNow(root);
            }
            s_active = new sceneData { name = aName };
            s_building = true;
            try {
                // A scene name that was never registered throws KeyNotFoundException from here,
                // whereas Unity's SceneManager.LoadScene logs an error that the scene cannot be
                // loaded.
                s_builders[aName]();
            } finally {
                s_building = false;
            }
            List<Component> pending = s_pending;
            s_pending = new List<Component>();
            foreach (Component c in pending) {
                if (!c.m_awoken && !c.m_destroyed && !c.gameObject.m_isAsset && c.gameObject.activeInHierarchy) {
                    wake(c);
                }
            }
        }

        private static void endOfFrame() {
            foreach (Object o in s_destroyQueue.ToArray()) {
                destroyNow(o);
            }
            s_destroyQueue.Clear();
            if (s_sceneToLoad != null) {
                string scene = s_sceneToLoad;
                s_sceneToLoad = null;
                loadNow(scene);
            }
        }

        internal static void componentAdded(Component aComponent) {
            if (s_building) {
                s_pending.Add(aComponent);
            } else if (!aComponent.gameObject.m_isAsset && aComponent.gameObject.activeInHierarchy) {
                wake(aComponent);
            }
        }

        private static void wake(Component aComponent) {
            aComponent.m_awoken = true;
            send(aComponent, "Awake", null, false);
            if (aComponent is Behaviour b && b.enabled && !b.m_destroyed && b.gameObject.activeInHierarchy) {
                setEnabledState(b, true);
            }
        }

        internal static void setEnabledState(Behaviour aBehaviour, bool aEnabled) {
            if (aBehaviour.m_enableSent != aEnabled) {
                aBehaviour.m_enableSent = aEnabled;
                send(aBehaviour, aEnabled ? "OnEnable" : "OnDisable", null, false);
            }
        }

        internal static void activityChanged(GameObject aObject, bool aBecameActive) {
            if (s_building || aObject.m_isAsset) {
                return;
            }
            List<GameObject> tree = new List<GameObject>();
            walk(aObject, false, tree);
            foreach (GameObject go in tree) {
                foreach (Component c in go.m_components.ToArray()) {
                    if (aBecameActive && !c.m_awoken) {
                        wake(c);
                    } else if (c is Behaviour b && b.enabled && c.m_awoken) {
                        setEnabledState(b, aBecameActive);
                    }
                }
            }
        }

        internal static void destroyLater(Object aObject) {
            if (aObject != null && !s_destroyQueue.Contains(aObject)) {
                s_destroyQueue.Add(aObject);
            }
        }

        internal static void destroyNow(Object aObject) {
            if (aObject == null) {
                return;
            }
            if (aObject is GameObject go) {
                List<GameObject> tree = new List<GameObject>();
                walk(go, true, tree);
                foreach (GameObject member in tree) {
                    foreach (Component c in member.m_components.ToArray()) {
                        destroyComponent(c);
                    }
                }
                if (go.transform.parent != null) {
                    go.transform.parent.m_children.Remove(go.transform);
                } else {
                    removeRoot(go);
                }
                foreach (GameObject member in tree) {
                    member.m_destroyed = true;
                }
            } else if (aObject is Component component) {
                destroyComponent(component);
                // Any component is removed, Transform included, whereas Unity refuses to destroy a
                // Transform and logs an error instead.
                component.gameObject.m_components.Remove(component);
            }
        }

        private static void destroyComponent(Component aComponent) {
            if (aComponent.m_destroyed) {
                return;
            }
            if (aComponent is Behaviour b && b.m_enableSent) {
                setEnabledState(b, false);
            }
            if (aComponent.m_awoken) {
                send(aComponent, "OnDestroy", null, false);
            }
            aComponent.m_destroyed = true;
        }

        internal static GameObject instantiate(GameObject aOriginal, Vector3 aPosition) {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = cloneTree(aOriginal, null, map);
            copy.name = aOriginal.name + "(Clone)";
            copy.transform.position = aPosition;
            foreach (Object o in map.Values) {
                if (o is Component c && !(c is Transform)) {
                    remap(c, map);
                }
            }
            List<GameObject> tree = new List<GameObject>();
            walk(copy, true, tree);
            foreach (GameObject go in tree) {
                foreach (Component c in go.m_components.ToArray()) {
                    if (!(c is Transform)) {
                        componentAdded(c);
                    }
                }
            }
            return copy;
        }

        private static GameObject cloneTree(GameObject aSource, Transform aParent, Dictionary<Object, Object> aMap) {
            GameObject go = new GameObject(aSource.name);
            go.tag = aSource.tag;
            go.m_activeSelf = aSource.m_activeSelf;
            if (aParent != null) {
                go.transform.SetParent(aParent);
            }
            RectTransform from = (RectTransform)aSource.transform;
            RectTransform to = (RectTransform)go.transform;
            to.localPosition = from.localPosition;
            to.localScale = from.localScale;
            to.eulerAngles = from.eulerAngles;
            to.pivot = from.pivot;
            to.sizeDelta = from.sizeDelta;
            aMap[aSource] = go;
            aMap[from] = to;
            foreach (Component c in aSource.m_components) {
                if (c is Transform) {
                    continue;
                }
                Component clone = (Component)c.cloneShallow();
                clone.m_gameObject = go;
                clone.m_awoken = false;
                clone.m_started = false;
                if (clone is Behaviour b) {
                    b.m_enableSent = false;
                }
                go.m_components.Add(clone);
                aMap[c] = clone;
            }
            foreach (Transform child in aSource.transform.m_children) {
                cloneTree(child.gameObject, go.transform, aMap);
            }
            return go;
        }

        /// <summary>
        /// Points references into the copied tree at the copies, as the engine does for prefabs.
        /// </summary>
        private static void remap(Component aClone, Dictionary<Object, Object> aMap) {
            for (Type t = aClone.GetType(); t != typeof(Component); t = t.BaseType) {
                // Every instance field, public or private, is remapped here, whereas Unity's
                // Instantiate only carries over and remaps serialized fields.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = f.GetValue(aClone);
                    if (value is Object o && aMap.TryGetValue(o, out Object mapped)) {
                        f.SetValue(aClone, mapped);
                    } else if (value is Object[] array) {
                        Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++) {
                            copy.SetValue(array[i] != null && aMap.TryGetValue(array[i], out Object m) ? m : array[i], i);
                        }
                        f.SetValue(aClone, copy);
                    } else if (value is Events.UnityEventBase unityEvent) {
                        f.SetValue(aClone, unityEvent.cloneMapped(aMap));
                    }
                }
            }
        }

        internal static Coroutine startCoroutine(MonoBehaviour aOwner, string aName, IEnumerator aRoutine) {
            if (aRoutine == null) {
                return null;
            }
            Coroutine co = new Coroutine { m_owner = aOwner, m_name = aName, m_routine = aRoutine };
            s_coroutines.Add(co);
            advance(co);
            return co;
        }

        internal static void stopCoroutine(MonoBehaviour aOwner, string aName) {
            foreach (Coroutine co in s_coroutines.ToArray()) {
                if (co.m_owner == aOwner && co.m_name == aName) {
                    co.m_done = true;
                    s_coroutines.Remove(co);
                }
            }
        }

        private static bool ready(Coroutine aCoroutine) {
            switch (aCoroutine.m_wait) {
                case WaitForSeconds _:
                    return s_time >= aCoroutine.m_resumeTime - 1e-6;
                case WWW www:
                    return www.isDone;
                // Any other yielded value, including a nested Coroutine, WaitUntil or
                // WaitForEndOfFrame, resumes on the next frame, whereas Unity waits for the nested
                // coroutine to finish or the condition to hold.
                default:
                    return s_frame > aCoroutine.m_frame;
            }
        }

        private static void advance(Coroutine aCoroutine) {
            try {
                if (aCoroutine.m_routine.MoveNext()) {
                    aCoroutine.m_wait = aCoroutine.m_routine.Current;
                    aCoroutine.m_frame = s_frame;
                    if (aCoroutine.m_wait is WaitForSeconds w) {
                        aCoroutine.m_resumeTime = s_time + w.m_seconds;
                    }
                    return;
                }
            } catch (Exception e) {
                Debug.LogException(e);
            }
            aCoroutine.m_done = true;
            s_coroutines.Remove(aCoroutine);
        }

        /// <summary>
        /// Calls a message by name, private or public; an exception is logged and play goes on.
        /// </summary>
        internal static void send(Component aTarget, string aName, object aValue, bool aHasValue) {
            try {
                invoke(aTarget, aName, aValue, aHasValue);
            } catch (Exception e) {
                Debug.LogException(e);
            }
        }

        internal static object invoke(object aTarget, string aName, object aValue, bool aHasValue) {
            MethodInfo method = findMethod(aTarget.GetType(), aName);
            if (method == null) {
                return null;
            }
            ParameterInfo[] parameters = method.GetParameters();
            object[] args = parameters.Length == 0 ? null : new object[] { aHasValue ? convert(aValue, parameters[0].ParameterType) : parameters[0].DefaultValue };
            try {
                return method.Invoke(aTarget, args);
            } catch (TargetInvocationException e) {
                throw e.InnerException;
            }
        }

        internal static object convert(object aValue, Type aType) {
            if (aValue == null || aType.IsInstanceOfType(aValue)) {
                return aValue;
            }
            if (aType == typeof(GameObject)) {
                return GameObject.Find(aValue.ToString());
            }
            if (aType.IsEnum) {
                return Enum.Parse(aType, aValue.ToString());
            }
            return Convert.ChangeType(aValue, aType, CultureInfo.InvariantCulture);
        }

        private static MethodInfo findMethod(Type aType, string aName) {
            if (!s_methods.TryGetValue((aType, aName), out MethodInfo found)) {
                for (Type t = aType; t != null && found == null; t = t.BaseType) {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == aName && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                }
                s_methods[(aType, aName)] = found;
            }
            return found;
        }
    }
}
