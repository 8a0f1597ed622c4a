// Stand-in for Unity: the player loop (frames, messages, coroutines, destroys, level loads)
// and EngineHost, the one class of its own that the host program and the tests drive it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Runs a scripted player loop. EngineHost sets input, advances frames, and registers scenes
    /// built by delegates and prefabs kept out of the running scene. Each Engine frame runs Start,
    /// FixedUpdate and triggers, Update, coroutines, LateUpdate, queued destroys and then any
    /// pending level load.
    /// </summary>
    public static class EngineHost
    {
        public static bool QuitRequested
        {
            get { return Engine.quit; }
        }

        /// <summary>Scenes are registered in build order: the first is level 0.</summary>
        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>The built object is kept out of the running scene and served by Resources.Load(path).</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            int first = Engine.objects.Count;
            Engine.building++;
            GameObject prefab = build();
            Engine.building--;
            List<GameObject> made = Engine.objects.GetRange(first, Engine.objects.Count - first);
            Engine.objects.RemoveRange(first, made.Count);
            Engine.behaviours.RemoveAll(b => made.Contains(b.gameObject));
            Engine.prefabs[path] = prefab;
        }

        public static void SetMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }

        public static void SetMouseButton(bool held)
        {
            Input.mouse = held;
        }

        public static void SetKeys(params KeyCode[] keys)
        {
            Input.keys = new HashSet<KeyCode>(keys);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
            }
        }

        public static void Reset()
        {
            foreach (GameObject go in Engine.objects.Concat(Engine.prefabs.Values).ToArray())
            {
                Engine.Kill(go);
            }
            Engine.objects.Clear();
            Engine.behaviours.Clear();
            Engine.destroyQueue.Clear();
            Engine.routines.Clear();
            Engine.contacts.Clear();
            Engine.scenes.Clear();
            Engine.prefabs.Clear();
            Engine.pendingLevel = null;
            Engine.quit = false;
            Engine.building = 0;
            Application.loadedLevelName = string.Empty;
            Time.Reset();
            Input.Reset();
            // The seed is fixed here, unlike Unity, which seeds Random differently on each run.
            Random.InitState(0);
            LayerMask.Reset();
        }
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();
        internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static string pendingLevel;
        internal static bool quit;
        internal static int building;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        internal static void Frame()
        {
            Time.Advance();
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (!b.started && b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                    {
                        b.started = started = true;
                        Call(b, "Start");
                    }
                }
            }
            if (Time.timeScale != 0)
            {
                // FixedUpdate runs exactly once per frame while time runs, unlike Unity, which
                // runs it zero or more times per frame to keep to its fixed timestep.
                Each("FixedUpdate");
                Physics.CheckTriggers();
            }
            Each("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (routine.frame < Time.frameCount && Time.time >= routine.until && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            Each("LateUpdate");
            Object[] queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object target in queue)
            {
                if (target is GameObject go)
                {
                    if ((object)go.transform.parentTransform != null)
                    {
                        go.transform.parentTransform.children.Remove(go.transform);
                    }
                    Kill(go);
                }
                else if (target is Component component && !component.destroyed)
                {
                    component.gameObject.components.Remove(component);
                    component.destroyed = true;
                    behaviours.Remove(component as MonoBehaviour);
                }
            }
            if (pendingLevel != null)
            {
                LoadLevel();
            }
            Input.EndFrame();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Call(b, message);
                }
            }
        }

        static void LoadLevel()
        {
            string name = pendingLevel;
            pendingLevel = null;
            int level = scenes.FindIndex(scene => scene.Key == name);
            if (level < 0)
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if ((object)go.transform.parentTransform == null && !go.keep)
                {
                    Kill(go);
                }
            }
            int first = objects.Count;
            building++;
            scenes[level].Value();
            building--;
            Application.loadedLevelName = name;
            WakeAll(first);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    Call(b, "OnLevelWasLoaded", level);
                }
            }
        }

        /// <summary>
        /// A killed object and its components get no OnDisable or OnDestroy call in this stub,
        /// unlike Unity, which sends both when an object is destroyed.
        /// </summary>
        internal static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components)
            {
                component.destroyed = true;
                behaviours.Remove(component as MonoBehaviour);
            }
            foreach (Transform child in go.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        /// <summary>Awake and OnEnable for go and its descendants, once they are active in the hierarchy.</summary>
        internal static void Wake(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy)
            {
                return;
            }
            WakeComponents(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>After a scene is built or a prefab copied: the objects made since first, in creation order.</summary>
        static void WakeAll(int first)
        {
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
            {
                if (go.activeInHierarchy)
                {
                    WakeComponents(go);
                }
            }
        }

        static void WakeComponents(GameObject go)
        {
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour b)
                {
                    WakeOne(b);
                }
            }
        }

        internal static void WakeOne(MonoBehaviour b)
        {
            if (b.awoken)
            {
                return;
            }
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled)
            {
                Call(b, "OnEnable");
            }
        }

        static MethodInfo Method(Type type, string name, int arguments)
        {
            string key = type.FullName + "." + name + "/" + arguments;
            if (methods.TryGetValue(key, out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments && !m.IsGenericMethod);
            }
            return methods[key] = found;
        }

        /// <summary>Calls a message by name, public or private; an exception is printed and the game goes on, as in Unity.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] arguments)
        {
            MethodInfo method = Method(b.GetType(), name, arguments.Length);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(b, arguments);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        internal static bool Send(MonoBehaviour b, string name, object value)
        {
            MethodInfo method = value == null ? null : Method(b.GetType(), name, 1);
            if (method == null)
            {
                return Call(b, name);
            }
            Type type = method.GetParameters()[0].ParameterType;
            if (!type.IsInstanceOfType(value))
            {
                // Converting the value to the parameter type, for example parsing a string into a
                // number or enum, is this stub's own behaviour. Unity's SendMessage does not
                // convert its argument.
                value = type.IsEnum ? Enum.Parse(type, value.ToString()) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }
            return Call(b, name, value);
        }

        static void Report(Exception e)
        {
            string where = (e.StackTrace ?? string.Empty).Split('\n')[0].Trim();
            Console.WriteLine("[exception] " + e.GetType().Name + ": " + e.Message + " " + where);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine))
            {
                routines.Add(routine);
            }
            return new Coroutine();
        }

        static bool Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            routine.frame = Time.frameCount;
            // Only WaitForSeconds delays a routine beyond the next frame. Any other yielded value,
            // including another Coroutine, resumes it on the next frame, unlike Unity, which waits
            // for a yielded coroutine to finish.
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.until = wait == null ? 0 : Time.time + wait.seconds;
            return true;
        }

        internal static GameObject Instantiate(GameObject original)
        {
            int first = objects.Count;
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject copy = Copy(original, copies);
            foreach (Object made in copies.Values.ToArray())
            {
                if (made is Component component)
                {
                    Relink(component, copies);
                }
            }
            copy.transform.parentTransform = null;
            copy.name = original.name + "(Clone)";
            building--;
            WakeAll(first);
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(original.name, false) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            copies[original] = go;
            foreach (Component component in original.components)
            {
                Component copy = component.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
                copies[component] = copy;
                if (copy is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                    behaviours.Add(b);
                }
            }
            go.transform = (Transform)go.components[0];
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies);
            }
            return go;
        }

        /// <summary>Points a copied component at the copies of what it held, and gives it its own events and lists.</summary>
        static void Relink(Component component, Dictionary<Object, Object> copies)
        {
            for (Type t = component.GetType(); t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object held && copies.TryGetValue(held, out Object copy))
                    {
                        field.SetValue(component, copy);
                    }
                    else if (value is UnityEventBase unityEvent)
                    {
                        field.SetValue(component, unityEvent.Copy());
                    }
                    else if (value is IList list && !(value is Array))
                    {
                        IList own = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                        {
                            own.Add(item is Object o && copies.TryGetValue(o, out Object c) ? c : item);
                        }
                        field.SetValue(component, own);
                    }
                }
            }
        }
    }
}
