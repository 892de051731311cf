// Unity engine stand-in: the player loop that the host drives one frame at a time (not a Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        private static bool levelPending;

        /// <summary>Builds scene 0; the host sets it, and Application.LoadLevel(0) calls it again.</summary>
        public static Action LoadScene0;

        /// <summary>Seconds one frame stands for.</summary>
        public static float deltaTime = 0.05f;
        public static float time;

        /// <summary>Exceptions thrown by scripts that the engine called; Unity logs them and goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Runs one frame: Start for new scripts, Update, coroutines, then the destroys and level load of the frame.</summary>
        public static void Frame()
        {
            time += deltaTime;
            List<Component> live = StartNew();
            foreach (Component component in live)
            {
                if (component.started && Runs(component))
                {
                    Call(component, "Update", null);
                }
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy)
                {
                    coroutine.done = true;
                }
                else
                {
                    Step(coroutine);
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (KeyValuePair<Object, float> timed in timedDestroys.ToArray())
            {
                if (timed.Value <= time)
                {
                    timedDestroys.Remove(timed);
                    pendingDestroys.Add(timed.Key);
                }
            }
            EndOfFrame();
        }

        /// <summary>Runs Start for the scripts that have not started, as Unity does before a script takes input; gives the live scripts.</summary>
        public static List<Component> StartNew()
        {
            List<Component> live = new List<Component>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root, live);
            }
            foreach (Component component in live)
            {
                if (!component.started && Runs(component))
                {
                    component.started = true;
                    Call(component, "Start", null);
                }
            }
            return live;
        }

        /// <summary>Clears the scene and all running work at once.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
            {
                DestroyNow(root);
            }
            coroutines.Clear();
            pendingDestroys.Clear();
            timedDestroys.Clear();
            levelPending = false;
        }

        internal static void LoadLevel()
        {
            levelPending = true;
        }

        private static void EndOfFrame()
        {
            foreach (Object obj in pendingDestroys.ToArray())
            {
                DestroyNow(obj);
            }
            pendingDestroys.Clear();
            if (levelPending)
            {
                levelPending = false;
                foreach (GameObject root in roots.ToArray())
                {
                    DestroyNow(root);
                }
                if (LoadScene0 != null)
                {
                    LoadScene0();
                }
            }
        }

        private static bool Runs(Component component)
        {
            Behaviour behaviour = component as Behaviour;
            return behaviour != null && behaviour.enabled && component.awoken && !component.destroyed && component.gameObject.activeInHierarchy;
        }

        private static void Collect(GameObject node, List<Component> live)
        {
            if (!node.activeInHierarchy)
            {
                return;
            }
            live.AddRange(node.components);
            foreach (Transform child in node.transform.children.ToArray())
            {
                Collect(child.gameObject, live);
            }
        }

        internal static void Awake(Component component)
        {
            if (component.awoken)
            {
                return;
            }
            component.awoken = true;
            Call(component, "Awake", null);
        }

        /// <summary>Awakes, parent first, every component of the active objects from node down that has not been awoken.</summary>
        internal static void AwakeTree(GameObject node)
        {
            if (!node.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in node.components.ToArray())
            {
                Awake(component);
            }
            foreach (Transform child in node.transform.children.ToArray())
            {
                AwakeTree(child.gameObject);
            }
        }

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null)
            {
                return;
            }
            if (delay > 0f)
            {
                timedDestroys.Add(new KeyValuePair<Object, float>(obj, time + delay));
            }
            else if (!pendingDestroys.Contains(obj))
            {
                pendingDestroys.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                go.transform.parent = null;
                roots.Remove(go);
                MarkDestroyed(go);
                return;
            }
            Component component = obj as Component;
            if (component != null)
            {
                Call(component, "OnDestroy", null);
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components.ToArray())
            {
                if (component.awoken)
                {
                    Call(component, "OnDestroy", null);
                }
                component.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine();
            coroutine.owner = owner;
            coroutine.routine = routine;
            coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine)
        {
            if (coroutine.done || !Ready(coroutine))
            {
                return;
            }
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    coroutine.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(e);
                coroutine.done = true;
                return;
            }
            object current = coroutine.routine.Current;
            if (current is IEnumerator)
            {
                current = StartCoroutine(coroutine.owner, (IEnumerator)current);
            }
            coroutine.waitingOn = current;
        }

        private static bool Ready(Coroutine coroutine)
        {
            object waiting = coroutine.waitingOn;
            if (waiting is WWW)
            {
                return ((WWW)waiting).isDone;
            }
            if (waiting is Coroutine)
            {
                return ((Coroutine)waiting).done;
            }
            return true;
        }

        /// <summary>Calls a method of the script by name, as Unity calls its messages; false when it has none.</summary>
        internal static bool Call(Component component, string methodName, object value)
        {
            MethodInfo method = FindMethod(component.GetType(), methodName, value);
            if (method == null)
            {
                return false;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new object[] { value };
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
            return true;
        }

        internal static MethodInfo FindMethod(Type type, string methodName, object value)
        {
            string key = type.FullName + "." + methodName;
            MethodInfo[] found;
            if (!methods.TryGetValue(key, out found))
            {
                List<MethodInfo> list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == methodName && m.GetParameters().Length <= 1 && !list.Exists(o => o.GetParameters().Length == m.GetParameters().Length))
                        {
                            list.Add(m);
                        }
                    }
                }
                found = list.ToArray();
                methods[key] = found;
            }
            MethodInfo fallback = null;
            foreach (MethodInfo m in found)
            {
                int count = m.GetParameters().Length;
                if (value == null ? count == 0 : count == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                {
                    return m;
                }
                fallback = fallback ?? m;
            }
            return value == null ? fallback : null;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.ToString());
        }

        /// <summary>Finds a script class by its name in the loaded assemblies.</summary>
        public static Type FindType(string className)
        {
            Type type;
            if (!types.TryGetValue(className, out type))
            {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] candidates;
                    try
                    {
                        candidates = assembly.GetTypes();
                    }
                    catch (ReflectionTypeLoadException e)
                    {
                        candidates = e.Types;
                    }
                    foreach (Type candidate in candidates)
                    {
                        if (candidate == null)
                        {
                            continue;
                        }
                        if ((candidate.Name == className || candidate.FullName == className) && typeof(Object).IsAssignableFrom(candidate))
                        {
                            type = candidate;
                        }
                    }
                }
                if (type == null)
                {
                    throw new ArgumentException("No script class " + className);
                }
                types[className] = type;
            }
            return type;
        }
    }
}
