// Stand-in for the Unity engine's object model and player loop: objects, components, behaviours,
// coroutines, Invoke, frames at a fixed step and a screen that prints the active objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Only GameObjects can be cloned here. The copy gets the tag, active flag, position, scale
        /// and children, but no other components. Unity also clones components, and it accepts a
        /// component and returns that component's copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject;
            return (T)(Object)GameObject.Clone(source, source.name + "(Clone)");
        }

        /// <summary>
        /// Destroy acts at once here and ignores anything but a GameObject. Unity also destroys
        /// components and delays destruction until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject gameObject = obj as GameObject;
            if (gameObject == null) return;
            gameObject.SetActive(false);
            gameObject.transform.SetParent(null);
            Engine.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal bool destroyed;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>
        /// Of the component types passed, only RectTransform is honoured here; Unity adds every
        /// listed component.
        /// </summary>
        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default(T);
        }

        /// <summary>
        /// Here, Awake and OnEnable for the new behaviour wait for the next frame. Unity calls them
        /// inside AddComponent when the object is active.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        /// <summary>
        /// A method that no component has is skipped silently here. Unity's default SendMessage
        /// logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray()) Engine.Call(component, methodName, value);
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        internal static GameObject Clone(GameObject original, string name)
        {
            GameObject copy = new GameObject(name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.tag = original.tag;
            copy.active = original.active;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            foreach (Transform child in original.transform.children)
                Clone(child.gameObject, child.gameObject.name).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>What the screen prints beside the object's name, if anything.</summary>
        internal virtual string Describe()
        {
            return null;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        private readonly List<KeyValuePair<string, double>> invokes = new List<KeyValuePair<string, double>>();

        /// <summary>
        /// A coroutine starts even on an inactive object here. Unity refuses to start a coroutine
        /// on an inactive GameObject and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine == null) return;
            coroutine.done = true;
            coroutines.Remove(coroutine);
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, double>(methodName, Engine.now + time));
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(invoke => invoke.Key == methodName);
        }

        internal void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in coroutines) coroutine.done = true;
            coroutines.Clear();
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutine.Ready() && gameObject.activeInHierarchy) coroutine.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<string, double> invoke in invokes.ToArray())
            {
                if (invoke.Value > Engine.now + Engine.Epsilon) continue;
                invokes.Remove(invoke);
                Engine.Call(this, invoke.Key, null);
            }
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly IEnumerator routine;
        internal bool done;
        private long lastFrame = -1;
        private double resumeAt;
        private Coroutine waitFor;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal bool Ready()
        {
            return !done && lastFrame < Engine.frame && (waitFor == null || waitFor.done) && Engine.now >= resumeAt - Engine.Epsilon;
        }

        internal void Step()
        {
            lastFrame = Engine.frame;
            try
            {
                done = done || !routine.MoveNext();
            }
            catch (Exception e)
            {
                done = true;
                Engine.Report(e);
            }
            if (done) return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeAt = wait == null ? 0 : Engine.now + wait.seconds;
            waitFor = routine.Current as Coroutine;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }

        /// <summary>
        /// Adds local positions up the parent chain and ignores the parents' scale. Unity also
        /// applies rotation and scale.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            if (worldPositionStays) position = world;
            if (was != gameObject.activeInHierarchy) Engine.Activate(gameObject, !was);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// rect assumes a centred pivot here, whereas in Unity it follows the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        /// <summary>
        /// anchoredPosition is just localPosition here. In Unity it is measured from the anchors
        /// and depends on them and on the pivot.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine.now; } }
        public static float deltaTime { get { return Engine.Step; } }
    }

    /// <summary>
    /// The player loop. Tick runs frames at a fixed step: Awake and OnEnable for what became active,
    /// Start before the first Update, Update, coroutines and invokes, tweens, LateUpdate.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.01f;
        internal const double Epsilon = 1e-6;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static long frame;
        internal static double now;
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        public static void Tick(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Step));
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>Destroys every object and sets the clock back, as a new start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
                if (gameObject.transform.parent == null) Object.Destroy(gameObject);
            objects.Clear();
            DG.Tweening.DOTween.Clear();
            frame = 0;
            now = 0;
        }

        /// <summary>Each active object, indented under its parent, with what its components show.</summary>
        public static string PrintScreen()
        {
            StringBuilder screen = new StringBuilder();
            foreach (GameObject gameObject in objects)
                if (gameObject.transform.parent == null) Print(gameObject, 0, screen);
            return screen.ToString();
        }

        internal static string Format(float value)
        {
            return ((float)Math.Round(value, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
        }

        private static void Print(GameObject gameObject, int depth, StringBuilder screen)
        {
            if (!gameObject.activeSelf) return;
            screen.Append(' ', depth * 2).Append(gameObject.name);
            Vector3 at = gameObject.transform.localPosition;
            string position = " at (" + Format(at.x) + ", " + Format(at.y) + ")";
            if (position != " at (0, 0)") screen.Append(position);
            foreach (Component component in gameObject.components)
            {
                string shown = component.Describe();
                if (shown != null) screen.Append(' ').Append(shown);
            }
            screen.AppendLine();
            foreach (Transform child in gameObject.transform.children) Print(child.gameObject, depth + 1, screen);
        }

        private static void Frame()
        {
            frame++;
            now = frame * (double)Step;
            Each(b => !b.awake, Wake);
            Each(b => !b.started, b => { b.started = true; Call(b, "Start", null); });
            Each(b => b.started, b => Call(b, "Update", null));
            Each(b => true, b => b.RunCoroutines());
            DG.Tweening.DOTween.Update(Step);
            Each(b => b.started, b => Call(b, "LateUpdate", null));
        }

        private static void Each(Func<MonoBehaviour, bool> when, Action<MonoBehaviour> action)
        {
            MonoBehaviour[] behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy && when(behaviour)) action(behaviour);
        }

        private static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awake = true;
            Call(behaviour, "Awake", null);
            if (behaviour.gameObject.activeInHierarchy) Call(behaviour, "OnEnable", null);
        }

        internal static void Activate(GameObject gameObject, bool active)
        {
            foreach (Component component in gameObject.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour == null) continue;
                if (active && !behaviour.awake) Wake(behaviour);
                else if (active) Call(behaviour, "OnEnable", null);
                else if (behaviour.awake)
                {
                    Call(behaviour, "OnDisable", null);
                    behaviour.StopAllCoroutines();
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
                if (child.gameObject.activeSelf) Activate(child.gameObject, active);
        }

        internal static void Remove(GameObject gameObject)
        {
            objects.Remove(gameObject);
            gameObject.destroyed = true;
            foreach (Transform child in gameObject.transform.children) Remove(child.gameObject);
        }

        /// <summary>Calls a method by name, as Unity's messages do; an exception is printed, not thrown.</summary>
        internal static void Call(object target, string methodName, object value)
        {
            string key = target.GetType().FullName + "." + methodName;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Console.Error.WriteLine("Exception: " + e);
        }
    }
}
