// Stand-in for the Unity engine: the player loop (messages, Invoke, Destroy, level loads), Application, Time and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // What the host (the headless player) drives: scenes, frames and the console.
    public static class Runtime
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static string pendingLevel;
        static float fixedAccumulator;

        class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public float Time;
            public float Repeat;
        }

        // Scene builders by name; a scene's index is its place in this list.
        public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
        public static Action<string> Output = Console.WriteLine;
        public static int ExceptionCount;
        public static readonly List<string> Log = new List<string>();
        public static bool Building { get; private set; }

        public static void Print(string line)
        {
            Log.Add(line);
            Output?.Invoke(line);
        }

        // Clears every object and saved state, as a fresh start of the player.
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            pendingLevel = null;
            fixedAccumulator = 0;
            ExceptionCount = 0;
            Log.Clear();
            Time.Reset();
            Input.EndFrame();
            Application.loadedLevelName = null;
            Application.loadedLevel = -1;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        // Marks an object and its children as an asset: out of the scene, no messages, kept on loads.
        public static GameObject MakePrefab(GameObject go)
        {
            go.asset = true;
            foreach (Transform child in go.transform) MakePrefab(child.gameObject);
            return go;
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.asset).ToList(); }

        public static IEnumerable<GameObject> Roots() { return SceneObjects().Where(g => g.transform.parent == null); }

        public static IEnumerable<T> AllComponents<T>()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToList()).Where(c => !c.destroyed).OfType<T>();
        }

        static IEnumerable<MonoBehaviour> Behaviours() { return AllComponents<MonoBehaviour>().Where(b => b.enabled).ToList(); }

        // Levels ------------------------------------------------------------------------------

        public static void LoadNow(string scene)
        {
            int index = Scenes.FindIndex(s => s.Key == scene);
            if (index < 0) throw new ArgumentException("No scene named " + scene);
            pendingLevel = null;
            List<GameObject> survivors = SceneObjects().Where(g => g.transform.root.gameObject.keep).ToList();
            foreach (GameObject g in SceneObjects().Except(survivors).ToList()) Remove(g);
            invokes.RemoveAll(i => i.Target.destroyed);
            Application.loadedLevelName = scene;
            Application.loadedLevel = index;
            Building = true;
            int first = objects.Count;
            try
            {
                Scenes[index].Value();
            }
            finally
            {
                Building = false;
            }
            // Objects built by the scene get only Awake here, with no OnEnable message, unlike
            // Unity, which sends OnEnable to each enabled script right after its Awake.
            foreach (GameObject g in objects.Skip(first).Where(g => !g.asset && g.activeInHierarchy).ToList()) AwakeObject(g);
            // Only objects kept from the old scene receive OnLevelWasLoaded here, unlike Unity,
            // which also sends it to the scripts of the newly loaded scene.
            foreach (GameObject g in survivors.Where(g => !g.destroyed)) Send(g, "OnLevelWasLoaded", index, true);
        }

        internal static void RequestLoad(string scene) { pendingLevel = scene; }

        // Awake ------------------------------------------------------------------------------

        internal static void Awake(Component c)
        {
            var b = c as MonoBehaviour;
            if (b == null || b.awoken) return;
            b.awoken = true;
            Call(b, "Awake", null);
        }

        static void AwakeObject(GameObject g)
        {
            foreach (Component c in g.components.ToList()) Awake(c);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (Building || g.asset || !g.activeInHierarchy) return;
            AwakeObject(g);
            foreach (Transform child in g.transform) AwakeTree(child.gameObject);
        }

        // Frames -----------------------------------------------------------------------------

        public static void Frame(float unscaledDelta)
        {
            Time.BeginFrame(unscaledDelta);
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                // One hidden by an earlier Start of this frame starts when it is shown.
                if (b.destroyed || !b.isActiveAndEnabled) continue;
                b.started = true;
                // A Start that returns IEnumerator is only called and its result dropped here,
                // unlike Unity, which runs such a Start as a coroutine.
                Call(b, "Start", null);
            }
            fixedAccumulator += Time.deltaTime;
            int steps = 0;
            float step = Mathf.Max(Time.fixedDeltaTime, 0.0001f);
            while (fixedAccumulator >= step && steps < 50)
            {
                fixedAccumulator -= step;
                steps++;
                Time.BeginFixed(step);
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "FixedUpdate", null);
                Guard(() => Physics.Step(step));
                Time.EndFixed();
            }
            // Catch-up stops at 50 fixed steps and the backlog is dropped here; Unity bounds it
            // through Time.maximumDeltaTime instead, which this Time lacks.
            if (steps == 50) fixedAccumulator = 0;
            // No LateUpdate message follows Update here, unlike Unity, which calls it on every
            // enabled script each frame.
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "Update", null);
            RunInvokes();
            GUI.BeginFrame();
            // OnGUI runs once per frame here, unlike Unity, which calls it once for each GUI
            // event, so at least a layout and a repaint pass per frame.
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) Call(b, "OnGUI", null);
            GUI.EndFrame();
            Input.EndFrame();
            foreach (var d in doomed.Where(d => d.Value <= Time.time).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingLevel != null) LoadNow(pendingLevel);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.Time <= Time.time).OrderBy(i => i.Time).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.Repeat >= 0) i.Time += Mathf.Max(i.Repeat, 0.0001f);
                else invokes.Remove(i);
                if (!i.Target.destroyed) Call(i.Target, i.Method, null);
            }
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float repeat)
        {
            invokes.Add(new Invocation { Target = target, Method = method, Time = Time.time + delay, Repeat = repeat });
        }

        // Messages ---------------------------------------------------------------------------

        static MethodInfo Find(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
            }
            methods[key] = found;
            return found;
        }

        // Calls a script method by name, printing and counting what it throws, as Unity's console does.
        static bool Call(Component target, string name, object arg, bool optionalArg = false)
        {
            MethodInfo m = arg == null ? Find(target.GetType(), name, 0) : Find(target.GetType(), name, 1);
            object[] args = arg == null ? null : new[] { arg };
            if (m == null && optionalArg)
            {
                m = Find(target.GetType(), name, 0);
                args = null;
            }
            if (m == null) return false;
            Guard(() => m.Invoke(target, args));
            return true;
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                ExceptionCount++;
                Print(inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }

        internal static bool Send(GameObject g, string name, object arg, bool optionalArg = false)
        {
            bool received = false;
            foreach (Component c in g.components.ToList())
            {
                if (c is MonoBehaviour && !c.destroyed) received |= Call(c, name, arg, optionalArg);
            }
            return received;
        }

        // Destroy ----------------------------------------------------------------------------

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// Destroyed scripts get no OnDisable or OnDestroy message here, unlike Unity; a Transform
        /// is only flagged, where Unity refuses to destroy one and logs an error.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g) Remove(g);
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Remove(GameObject g)
        {
            foreach (Transform child in g.transform) Remove(child.gameObject);
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        // Instantiate ------------------------------------------------------------------------

        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (var pair in map.ToList())
            {
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            }
            if (copy.activeSelf) AwakeTree(copy);
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType(), true);
                map[c] = clone;
                copy.Attach(clone);
            }
            foreach (Transform child in source.transform)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static bool IsEngineType(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        // Unity copies serialized fields: public or [SerializeField] ones of scripts, the whole state of engine components.
        static IEnumerable<FieldInfo> SerializedFields(Type type, bool all)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (all || IsEngineType(t) || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
                }
            }
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType(), false))
            {
                if (f.DeclaringType == typeof(MonoBehaviour)) continue;
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (value.GetType().IsSerializable && !(value.GetType().Namespace ?? "").StartsWith("System"))
            {
                object copy = Activator.CreateInstance(value.GetType(), true);
                foreach (FieldInfo f in SerializedFields(value.GetType(), true)) f.SetValue(copy, CopyValue(f.GetValue(value), map));
                return copy;
            }
            return value;
        }

        // A new script's null public lists, arrays and strings start empty, as Unity's serializer leaves them.
        internal static void InitSerialized(Component c)
        {
            if (IsEngineType(c.GetType())) return;
            foreach (FieldInfo f in SerializedFields(c.GetType(), false))
            {
                if (f.GetValue(c) != null || f.DeclaringType == typeof(MonoBehaviour) || f.DeclaringType == typeof(Behaviour)) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public enum SystemLanguage { English, Turkish, Unknown }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static int loadedLevel { get; internal set; } = -1;
        /// <summary>
        /// A settable field that stays English until changed, unlike Unity's read-only property,
        /// which reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage = SystemLanguage.English;

        // The load happens at the end of the frame, as Unity's does.
        public static void LoadLevel(string name) { Runtime.RequestLoad(name); }

        /// <summary>
        /// A bad index throws here, and a bad name throws from LoadNow at the end of the frame,
        /// unlike Unity, which logs an error for a level it can't load.
        /// </summary>
        public static void LoadLevel(int index) { Runtime.RequestLoad(Runtime.Scenes[index].Key); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        static float frameDelta, fixedStep;
        static bool inFixed;

        public static float deltaTime { get { return inFixed ? fixedStep : frameDelta; } }
        /// <summary>
        /// Keeps the frame's time during FixedUpdate here, unlike Unity, which returns
        /// Time.fixedTime inside FixedUpdate.
        /// </summary>
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get; private set; }

        internal static void Reset()
        {
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            time = frameDelta = 0f;
        }

        internal static void BeginFrame(float unscaled)
        {
            unscaledDeltaTime = unscaled;
            // The frame delta has no cap here, unlike Unity, which limits deltaTime to
            // Time.maximumDeltaTime after a long frame.
            frameDelta = unscaled * timeScale;
            time += frameDelta;
        }

        internal static void BeginFixed(float step)
        {
            inFixed = true;
            fixedStep = step;
        }

        internal static void EndFixed() { inFixed = false; }
    }

    public static class Debug
    {
        public static void Log(object message) { Runtime.Print(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// An error is marked only by a text prefix on an ordinary line here, unlike Unity, which
        /// logs it at error severity without changing the text.
        /// </summary>
        public static void LogError(object message) { Runtime.Print("Error: " + message); }
    }
}
