/*
 * Stand-in for the Unity engine's player loop, driven by start/: game time (a frame is 1/60 s,
 * physics steps 0.02 s), messages found by name, Awake/OnEnable/Start, coroutines and Invoke
 * timers, Destroy at the end of the frame, Instantiate, the persistent set, the scenes that start/
 * registers, and the keys and pointer that the console hands in. No rendering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Timer
        {
            public Component owner;
            public string method;
            public Action action;
            public double at;
            public float repeat;
            public bool done;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame;
        internal static double time, fixedTime;
        internal static bool inFixedStep, building;
        internal static string sceneName = "";
        static string nextScene;
        static AsyncOperation nextSceneOperation;
        static GameObject pointerTarget, hovered;
        static int clickButton = -1;

        /// <summary>Set by Application.Quit: the console stops.</summary>
        public static bool Quit { get; internal set; }

        /// <summary>Destroys every object of an earlier start, persistent ones too, and resets time, input and screen.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            timers.Clear();
            doomed.Clear();
            builders.Clear();
            frame = 0;
            time = fixedTime = 0;
            sceneName = "";
            nextScene = null;
            pointerTarget = hovered = null;
            Quit = false;
            Input.Reset();
            Screen.SetResolution(1920, 1080, true);
            QualitySettings.SetQualityLevel(3);
            Cursor.visible = true;
            Physics2D.contacts.Clear();
        }

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Marks a root built by a scene builder as a prefab: it belongs to no scene.</summary>
        public static GameObject Prefab(GameObject root)
        {
            root.prefab = true;
            return root;
        }

        /// <summary>The first active object of that name, in the loaded scene or the persistent set.</summary>
        public static GameObject Find(string name) => LiveObjects().FirstOrDefault(go => go.name == name);

        /// <summary>The active roots of the loaded scene and the persistent set, in creation order.</summary>
        public static IEnumerable<GameObject> Roots() => LiveObjects().Where(go => go.transform.parent == null);

        public static void Press(KeyCode key) => Input.Press(key, false);
        public static void Hold(KeyCode key) => Input.Press(key, true);
        public static void Release(KeyCode key) => Input.held.Remove(key);

        /// <summary>Moves the pointer onto the object: a UI object's position is in pixels, a world object's is seen by the main camera.</summary>
        public static void PointAt(GameObject target)
        {
            pointerTarget = target;
            Camera camera = Camera.main;
            Input.mousePosition = target.transform is RectTransform || camera == null ? target.transform.position : camera.WorldToScreenPoint(target.transform.position);
        }

        /// <summary>Presses a mouse button for one frame where the pointer is.</summary>
        public static void Click(int button)
        {
            Input.Press(KeyCode.Mouse0 + button, false);
            clickButton = button;
        }

        public static void Frame()
        {
            frame++;
            // Game time advances by exactly 1/60 s a frame, so after three frames time is 0.05 s
            // and two fixed steps have run; Unity measures real frame time instead.
            time = frame / 60.0;
            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
            while (fixedTime + 0.02 <= time + 1e-9)
            {
                fixedTime += 0.02;
                inFixedStep = true;
                foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Runs(mb)) Send(mb, "FixedUpdate");
                Physics2D.Step();
                inFixedStep = false;
            }
            DispatchPointer();
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started && Runs(mb)) Send(mb, "Update");
            RunCoroutines(false);
            RunTimers();
            RunCoroutines(true);
            DestroyDoomed();
            if (nextScene != null) LoadScene();
            Input.EndFrame();
        }

        internal static List<GameObject> LiveObjects() => objects.Where(go => !go.destroyed && go.activeInHierarchy && !go.Root.prefab).ToList();

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));

        internal static void Report(Exception e) => Console.Error.WriteLine(e);

        static void Call(Action action)
        {
            try { action(); }
            catch (Exception e) { Report(e); }
        }

        #region Messages

        /// <summary>Calls the message on the most-derived class that declares it, public or private.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (!methods.TryGetValue((target.GetType(), message), out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message);
                }
                methods[(target.GetType(), message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) Send(mb, message, args);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (Runs(mb)) Send(mb, "OnEnable");
        }

        internal static void Added(Component component)
        {
            if (component is MonoBehaviour mb && !building && !mb.gameObject.Root.prefab && mb.gameObject.activeInHierarchy) Awaken(mb);
        }

        internal static void ActivationChanged(GameObject go)
        {
            if (building || go.Root.prefab) return;
            List<MonoBehaviour> tree = Tree(go).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            if (go.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in tree) if (mb.gameObject.activeInHierarchy) Awaken(mb);
            }
            else
            {
                // Deactivation only ends the tree's coroutines and sends no OnDisable, unlike
                // Unity, which calls OnDisable on each enabled behaviour there; DestroyNow
                // likewise sends OnDestroy without OnDisable.
                foreach (Coroutine c in coroutines) if (tree.Contains(c.owner)) c.done = true;
            }
        }

        #endregion

        #region Instantiate and Destroy

        internal static GameObject Instantiate(GameObject original, Transform parent, Vector3? position)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(original, map);
            foreach (KeyValuePair<Object, Object> pair in map) if (pair.Key is Component source) CopyFields(source, pair.Value, map);
            clone.name = original.name + "(Clone)";
            clone.transform.Link(parent);
            if (position.HasValue) clone.transform.position = position.Value;
            if (!building && !clone.Root.prefab && clone.activeInHierarchy)
            {
                foreach (MonoBehaviour mb in Tree(clone).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) if (mb.gameObject.activeInHierarchy) Awaken(mb);
            }
            return clone;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = source.tag };
            copy.activeSelfValue = source.activeSelfValue;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, map).transform.Link(copy.transform);
            return copy;
        }

        /// <summary>Copies the serialised fields: public or [SerializeField]; not static, readonly, delegates or property backing fields.</summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type type = f.FieldType;
                    bool serialised = f.IsPublic || f.IsDefined(typeof(SerializeField));
                    if (!serialised || f.IsInitOnly || f.Name.Contains("k__BackingField") || typeof(Delegate).IsAssignableFrom(type)
                        || type.IsGenericType && type.GetGenericTypeDefinition() != typeof(List<>)) continue;
                    f.SetValue(target, Map(f.GetValue(source), map));
                }
            }
        }

        /// <summary>References into the cloned hierarchy, also within arrays and lists, point to the clones.</summary>
        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Map(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Map(item, map));
                return copy;
            }
            // Other values, including instances of plain serialisable classes, are shared by
            // reference between original and clone, whereas Unity's Instantiate gives the clone
            // its own copy of such [Serializable] class fields.
            return value;
        }

        internal static void MarkForDestroy(Object obj)
        {
            if (obj is GameObject go && !go.destroyed) doomed.Add(go);
        }

        static void DestroyDoomed()
        {
            foreach (GameObject go in doomed.ToList()) DestroyNow(go);
            doomed.Clear();
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>()) if (mb.awoken) Send(mb, "OnDestroy");
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            go.transform.parentTransform?.children.Remove(go.transform);
            objects.Remove(go);
        }

        #endregion

        #region Scenes

        internal static void RequestScene(string name, AsyncOperation operation)
        {
            nextScene = name;
            nextSceneOperation = operation;
        }

        /// <summary>Destroys the loaded scene, builds the next one, then runs Awake and OnEnable once all its objects exist.</summary>
        static void LoadScene()
        {
            string name = nextScene;
            AsyncOperation operation = nextSceneOperation;
            nextScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                Console.Error.WriteLine("No scene named " + name);
                return;
            }
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null && !go.persistent && !go.prefab) DestroyNow(go);
            sceneName = name;
            Console.WriteLine("scene: " + name);
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (MonoBehaviour mb in Behaviours()) if (!mb.awoken && mb.gameObject.activeInHierarchy) Awaken(mb);
            if (operation != null) operation.progress = 1;
            DestroyDoomed();
        }

        #endregion

        #region Coroutines and timers

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = frame;
            try
            {
                if (!c.routine.MoveNext())
                {
                    c.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                c.done = true;
                return;
            }
            // Only WaitForSeconds and WaitForEndOfFrame are understood; any other yielded value, a
            // Coroutine or AsyncOperation included, resumes on the next frame, whereas Unity waits
            // for the nested coroutine to finish or the load to complete.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            c.atEndOfFrame = c.routine.Current is WaitForEndOfFrame;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner == null || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.atEndOfFrame == endOfFrame && (endOfFrame || c.lastFrame < frame && c.resumeAt <= time + 1e-9)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Schedule(Component owner, float seconds, Action action)
        {
            timers.Add(new Timer { owner = owner, action = action, at = time + seconds });
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToList())
            {
                if (t.done || t.at > time + 1e-9) continue;
                if (t.owner == null) t.done = true;
                else
                {
                    if (t.method != null) Send(t.owner, t.method);
                    else Call(t.action);
                    if (t.repeat > 0) t.at += t.repeat;
                    else t.done = true;
                }
            }
            timers.RemoveAll(t => t.done);
        }

        #endregion

        #region Pointer

        /// <summary>As the event system: the pointer enters and leaves what it is on, and a left click reaches a Button there;
        /// only UI that a canvas draws is reached: an object whose root is a UI root.</summary>
        static void DispatchPointer()
        {
            // No raycast is done: only the object handed to PointAt can be hovered, and enter and
            // exit go to that object's own handlers, not also to its parents' as in Unity.
            GameObject now = pointerTarget != null && pointerTarget.activeInHierarchy && pointerTarget.Root.transform is RectTransform && Groups(pointerTarget).All(g => g.blocksRaycasts) ? pointerTarget : null;
            if (now != hovered)
            {
                if (hovered != null) foreach (IPointerExitHandler h in hovered.components.OfType<IPointerExitHandler>().ToList()) Call(() => h.OnPointerExit(new PointerEventData()));
                hovered = now;
                if (hovered != null) foreach (IPointerEnterHandler h in hovered.components.OfType<IPointerEnterHandler>().ToList()) Call(() => h.OnPointerEnter(new PointerEventData()));
            }
            Button button = clickButton == 0 && hovered != null ? hovered.GetComponent<Button>() : null;
            // The click fires on the frame of the press and only reaches a Button on the hovered
            // object itself; Unity's Button reacts on release, and a click there bubbles up to the
            // nearest parent that handles it.
            if (button != null && button.enabled && button.interactable && Groups(hovered).All(g => g.interactable)) Call(() => button.onClick.Invoke());
            clickButton = -1;
        }

        static IEnumerable<CanvasGroup> Groups(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null) yield return group;
            }
        }

        #endregion
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal bool atEndOfFrame, done;
        internal int lastFrame;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public float progress { get; internal set; }
    }
}
