// Stand-in for Unity's engine: the player loop (objects, messages, lifecycle, frames, coroutines, destruction, scene loads).
// Internal; the host drives it through StandInHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();   // creation order
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static Scene activeScene = new Scene("");
        internal static bool building, inFrame, quitRequested;
        internal static int frameCount;
        internal static double time;

        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(Object obj, double due)> timedDestroy = new List<(Object, double)>();
        static int pendingLoad = -1;
        const double Epsilon = 1e-6;

        // Active objects of the scene (kept ones included, prefabs not).
        internal static IEnumerable<GameObject> SceneObjects() =>
            objects.Where(go => !go.destroyed && !go.prefab && go.activeInHierarchy);

        static MonoBehaviour[] LiveScripts() =>
            objects.Where(go => !go.destroyed && !go.prefab)
                .SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => mb.live).ToArray();

        internal static List<GameObject> Tree(GameObject root)
        {
            var list = new List<GameObject>();
            void Add(GameObject go) { list.Add(go); foreach (Transform c in go.transform.children) Add(c.gameObject); }
            Add(root);
            return list;
        }

        internal static void SetFlags(GameObject go, bool keep, bool prefab)
        {
            foreach (GameObject g in Tree(go)) { g.keep = keep; g.prefab = prefab; }
        }

        // ---- messages ----

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // The script's method of that name, private ones and those of base classes included.
        static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo[] named = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).ToArray();
                m = named.FirstOrDefault(x => x.GetParameters().Length == argCount) ?? named.FirstOrDefault(x => x.GetParameters().Length == 0);
            }
            return methods[(type, name, argCount)] = m;
        }

        // Calls the message if the script has it; an exception is logged and the caller goes on.
        internal static bool Send(MonoBehaviour mb, string name, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (Exception e)
            {
                LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
            return true;
        }

        internal static void LogException(Exception e)
        {
            string head = $"{e.GetType().Name}: {e.Message}";
            Console.Error.WriteLine(head + Environment.NewLine + e.StackTrace);
            string where = e.StackTrace?.Split('\n')[0].Trim();
            StandInHost.Errors.Add(string.IsNullOrEmpty(where) ? head : head + " " + where);
        }

        // ---- lifecycle ----

        static bool CanAwake(MonoBehaviour mb) =>
            !mb.awake && !mb.destroyed && !building && !mb.gameObject.prefab && mb.gameObject.activeInHierarchy;

        static void Awaken(MonoBehaviour mb)
        {
            mb.awake = true;
            pendingStart.Add(mb);
            Send(mb, "Awake");
            RefreshEnabled(mb);
        }

        internal static void RefreshEnabled(MonoBehaviour mb)
        {
            bool live = mb.awake && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
            if (live == mb.live) return;
            mb.live = live;
            Send(mb, live ? "OnEnable" : "OnDisable");
        }

        internal static void ComponentAdded(MonoBehaviour mb)
        {
            if (CanAwake(mb)) Awaken(mb);
        }

        // After root's activeInHierarchy may have changed: Awake on first activation, then OnEnable
        // or OnDisable; deactivated scripts lose their coroutines.
        internal static void HierarchyChanged(GameObject root)
        {
            foreach (GameObject go in Tree(root))
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (CanAwake(mb)) Awaken(mb);
                    else RefreshEnabled(mb);
                    if (!go.activeInHierarchy) StopCoroutines(mb, null);
                }
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour mb in pendingStart.ToArray())
                {
                    if (mb.destroyed) { pendingStart.Remove(mb); continue; }
                    if (!mb.live) continue;
                    pendingStart.Remove(mb);
                    mb.started = true;
                    any = true;
                    Send(mb, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour mb in LiveScripts())
                if (mb.live && mb.started && !mb.destroyed) Send(mb, message);
        }

        internal static void BroadcastToActive(string message)
        {
            foreach (MonoBehaviour mb in LiveScripts())
                if (!mb.destroyed) Send(mb, message);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{mb.name}' is inactive!");
                return null;
            }
            var co = new Coroutine(mb, routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
                if (ReferenceEquals(co.owner, mb) && (routine == null || ReferenceEquals(co.routine, routine))) co.done = true;
        }

        // Runs the routine up to its next yield and notes what it waits for.
        static void Step(Coroutine co)
        {
            while (true)
            {
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception ex) { co.done = true; LogException(ex); return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object yielded = e.Current;
                co.yieldFrame = frameCount;
                co.resumeAt = double.NegativeInfinity;
                co.waitFor = null;
                if (yielded is IEnumerator inner) { co.stack.Push(inner); continue; }
                // Only nested enumerators, WaitForSeconds and other coroutines are told apart; any
                // other yielded value, null included, resumes in a later frame's coroutine phase,
                // whereas Unity resumes some yield instructions at other points of its loop, such
                // as after the fixed update or at the end of the frame.
                if (yielded is WaitForSeconds w) co.resumeAt = time + w.seconds;
                else if (yielded is Coroutine other) co.waitFor = other;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.yieldFrame >= frameCount) continue;
                if (co.owner.destroyed || co.owner.gameObject.prefab || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (time + Epsilon < co.resumeAt) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // ---- destruction ----

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null)) return;
            if (t > 0) timedDestroy.Add((obj, time + t));
            else pendingDestroy.Add(obj);
        }

        static void RunDestroys()
        {
            List<Object> due = pendingDestroy.ToList();
            pendingDestroy.Clear();
            due.AddRange(timedDestroy.Where(d => d.due <= time + Epsilon).Select(d => d.obj));
            timedDestroy.RemoveAll(d => d.due <= time + Epsilon);
            foreach (Object o in due) DestroyNow(o, true);
            objects.RemoveAll(go => go.destroyed);
        }

        internal static void DestroyNow(Object obj, bool messages)
        {
            if (obj.destroyed) return;
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            if (obj is GameObject root)
            {
                List<GameObject> tree = Tree(root);
                List<MonoBehaviour> scripts = tree.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
                if (messages)
                {
                    foreach (MonoBehaviour mb in scripts) if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                    foreach (MonoBehaviour mb in scripts) if (mb.awake) Send(mb, "OnDestroy");
                }
                foreach (GameObject g in tree)
                {
                    foreach (Component c in g.components) Forget(c);
                    g.destroyed = true;
                }
                root.transform.parent?.children.Remove(root.transform);
            }
            else if (obj is Component c)
            {
                if (messages && c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                    if (mb.awake) Send(mb, "OnDestroy");
                }
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb) StopCoroutines(mb, null);
            if (c is Camera cam) cameras.Remove(cam);
        }

        // ---- scenes ----

        internal static void LoadScene(int index)
        {
            if (inFrame) pendingLoad = index;
            else LoadNow(index);
        }

        // Destroys what is not kept, builds the scene, then wakes what the build made active.
        static void LoadNow(int index)
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.keep && !go.prefab && go.transform.parent == null) DestroyNow(go, true);
            objects.RemoveAll(go => go.destroyed);
            Physics.Forget();
            Input.Forget();
            activeScene = new Scene(scenes[index].name);
            building = true;
            try { scenes[index].build(); }
            catch (Exception e) { LogException(e); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                    if (CanAwake(mb)) Awaken(mb);
        }

        // ---- frames ----

        // Start, FixedUpdate, physics, input, Update, coroutines, destruction, then a pending load.
        internal static void Frame()
        {
            if (inFrame) return;
            inFrame = true;
            try
            {
                frameCount++;
                time += Time.deltaTime;
                RunStarts();
                // FixedUpdate and the physics step run exactly once per frame here, by
                // Time.deltaTime and only while timeScale is above zero, whereas Unity runs
                // FixedUpdate zero or more times per frame on a fixed step of Time.fixedDeltaTime.
                if (Time.timeScale > 0)
                {
                    Broadcast("FixedUpdate");
                    Physics.Step(Time.deltaTime);
                }
                Input.Dispatch();
                // No LateUpdate is broadcast in this frame, unlike Unity, which calls LateUpdate
                // after Update and the coroutine phase.
                Broadcast("Update");
                RunCoroutines();
                RunDestroys();
            }
            finally
            {
                inFrame = false;
                Input.EndFrame();
            }
            // A load asked for during a frame runs at the end of that same Frame call, after
            // destruction, so the new scene's Awake and OnEnable run before the call returns,
            // while Unity completes a LoadScene in the next frame.
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                LoadNow(index);
            }
        }

        internal static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go, false);
            objects.Clear();
            cameras.Clear();
            scenes.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            timedDestroy.Clear();
            pendingLoad = -1;
            activeScene = new Scene("");
            building = inFrame = quitRequested = false;
            frameCount = 0;
            time = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            Physics.Forget();
            Input.Reset();
            StandInHost.Errors.Clear();
        }
    }
}
