// Stand-in for the Unity player loop: keeps the scene's objects, sends Awake/Start/Update/FixedUpdate/
// LateUpdate and the other messages, runs coroutines and invokes, destroys objects and loads scenes.
// The host (host/) builds the scenes and calls Frame; time is game time that the host advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal float resumeAt;
        internal bool finished;
    }

    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float next, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static float fixedAccumulator;
        static int pendingLevel = -1;

        /// <summary>True while the host makes prefabs and assets: such objects stay out of the scene.</summary>
        public static bool BuildingAssets;
        /// <summary>True while a scene is being built: Awake waits until the builder is done, as fields are set.</summary>
        public static bool BuildingScene;
        /// <summary>Runs once a frame before Update (the network layer reads its messages here, the host delivers taps).</summary>
        public static event Action BeforeUpdate;
        /// <summary>Called by Application.Quit.</summary>
        public static event Action QuitRequested;
        public static bool QuitCalled;

        public static void RegisterScene(int index, string name, Action build) { scenes[index] = (name, build); }
        public static void RegisterResource(string path, Object asset) { resources[path] = asset; }
        internal static Object LoadResource(string path) { return resources.TryGetValue(path, out Object o) ? o : null; }

        internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
        public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        /// <summary>Builds a scene's objects with the given builder and wakes them (Awake after the fields are set).</summary>
        public static void Build(Action builder)
        {
            int first = objects.Count;
            BuildingScene = true;
            try { builder(); }
            finally { BuildingScene = false; }
            foreach (GameObject go in objects.Skip(first).ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList()) Awaken(c);
        }

        internal static void Awaken(Component c)
        {
            if (BuildingScene || !(c is MonoBehaviour mb) || mb.awoken || c.destroyed || c.gameObject.isAsset) return;
            mb.awoken = true;
            // Unity sends OnEnable to an enabled behaviour right after Awake; this method does
            // not.
            Messages.Send(mb, "Awake");
        }

        internal static void Activated(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go))
                if (g.activeInHierarchy)
                    foreach (Component c in g.components.ToList()) Awaken(c);
        }

        /// <summary>
        /// Stops coroutines as Unity does, but sends no OnDisable, which Unity calls on each
        /// enabled behaviour.
        /// </summary>
        internal static void Deactivated(GameObject go)
        {
            foreach (GameObject g in Hierarchy(go))
                foreach (Component c in g.components)
                    if (c is MonoBehaviour mb) StopCoroutines(mb, null);
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToList())
                foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
        }

        // ---------------------------------------------------------------- frames
        /// <summary>Runs one frame of dt seconds of game time.</summary>
        public static void Frame(float dt)
        {
            Input.BeginFrame();
            Time.deltaTime = dt;
            Time.time += dt;
            CallStarts();
            fixedAccumulator += dt;
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            BeforeUpdate?.Invoke();
            CallStarts();
            Broadcast("Update");
            RunCoroutines(false);
            RunInvokes();
            Broadcast("LateUpdate");
            RunCoroutines(true);
            RunDestroys();
            if (pendingLevel >= 0) DoLoadLevel();
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            foreach (GameObject go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToList())
                    if (c is MonoBehaviour mb && !mb.destroyed) yield return mb;
            }
        }

        static void CallStarts()
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
            {
                if (mb.started || !mb.enabled || !mb.awoken) continue;
                mb.started = true;
                object result = Messages.Send(mb, "Start");
                if (result is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy) Messages.Send(mb, message);
        }

        /// <summary>Sends a message to every behaviour of a GameObject, enabled or not (as Unity does for physics messages).</summary>
        public static void SendToObject(GameObject go, string message, params object[] args)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && !mb.destroyed) Messages.Send(mb, message, args);
        }

        // ---------------------------------------------------------------- coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine co = new Coroutine { owner = owner, methodName = name };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine co in coroutines)
                if (co.owner == (object)owner && (name == null || co.methodName == name)) co.finished = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.finished)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message + " in a coroutine of " + co.owner.GetType().Name + "\n" + e.StackTrace);
                    co.finished = true;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.finished = true;
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.finished) continue;
                if (co.owner.destroyed) { co.finished = true; continue; }
                object w = co.waitFor;
                bool ready;
                if (w is WaitForEndOfFrame) ready = endOfFrame;
                else if (endOfFrame) ready = false;
                else if (w is WaitForSeconds) ready = Time.time >= co.resumeAt - 1e-5f;
                else if (w is WWW www) ready = www.isDone;
                else if (w is Coroutine inner) ready = inner.finished;
                else ready = true;
                if (ready) Advance(co);
            }
            coroutines.RemoveAll(c => c.finished);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add((owner, method, Time.time + time, rate));
        }

        static void RunInvokes()
        {
            for (int i = 0; i < invokes.Count; i++)
            {
                var inv = invokes[i];
                if (inv.owner.destroyed) { invokes.RemoveAt(i--); continue; }
                if (Time.time + 1e-5f < inv.next || !inv.owner.isActiveAndEnabled) continue;
                Messages.Send(inv.owner, inv.method);
                invokes[i] = (inv.owner, inv.method, inv.next + Math.Max(inv.rate, 1e-4f), inv.rate);
            }
        }

        // ---------------------------------------------------------------- destroy
        internal static void Destroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            destroyQueue.Add((obj, Time.time + delay));
        }

        static void RunDestroys()
        {
            foreach (var entry in destroyQueue.ToList())
            {
                if (entry.at > Time.time + 1e-5f) continue;
                destroyQueue.Remove(entry);
                DestroyNow(entry.obj);
            }
        }

        /// <summary>
        /// Only marks and unlinks: unlike Unity, neither OnDisable nor OnDestroy is sent to the
        /// behaviours.
        /// </summary>
        public static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                foreach (GameObject g in Hierarchy(go).ToList())
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopCoroutines(mb, null); }
                    objects.Remove(g);
                }
                go.transform.parentTransform?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour mb) StopCoroutines(mb, null);
            }
            else if (!ReferenceEquals(obj, null)) obj.destroyed = true;
        }

        // ---------------------------------------------------------------- scenes
        public static int LoadedLevel { get; private set; } = -1;
        public static string LoadedLevelName { get; private set; } = string.Empty;

        internal static void RequestLevel(int index) { pendingLevel = index; }

        /// <summary>Loads a scene now: what is not kept is destroyed, the builder runs, then OnLevelWasLoaded.</summary>
        public static void LoadLevelNow(int index)
        {
            pendingLevel = -1;
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            LoadedLevel = index;
            LoadedLevelName = scenes[index].name;
            Build(scenes[index].build);
            foreach (MonoBehaviour mb in LiveBehaviours()) Messages.Send(mb, "OnLevelWasLoaded", index);
        }

        static void DoLoadLevel() { LoadLevelNow(pendingLevel); }

        internal static void Quit() { QuitCalled = true; QuitRequested?.Invoke(); }

        /// <summary>Forgets every object, coroutine and scene state (a new run of the game in the same process).</summary>
        public static void Reset()
        {
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); scenes.Clear(); resources.Clear();
            pendingLevel = -1; LoadedLevel = -1; LoadedLevelName = string.Empty; fixedAccumulator = 0; QuitCalled = false;
            BeforeUpdate = null; QuitRequested = null;
            Time.time = 0;
            Input.ReleaseAll();
            Physics2D.ResetMatrix();
        }
    }

    /// <summary>Finds and calls message methods (public or private) by name.</summary>
    public static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static MethodInfo Find(Type type, string name, int argCount)
        {
            var key = (type, name, argCount);
            if (cache.TryGetValue(key, out MethodInfo m)) return m;
            m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(Flags | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && (argCount < 0 || x.GetParameters().Length == argCount));
            cache[key] = m;
            return m;
        }

        public static object Send(object target, string name, params object[] args)
        {
            args = args ?? new object[0];
            MethodInfo m = Find(target.GetType(), name, args.Length) ?? (args.Length > 0 ? Find(target.GetType(), name, 0) : null);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + name
                    + "\n" + e.InnerException.StackTrace);
                return null;
            }
        }
    }
}
