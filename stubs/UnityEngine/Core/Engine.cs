// Stand-in for the Unity player loop, and the small host API that the example and the tests use to
// register scenes, make prefabs, step frames, press keys and reset everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scripts as Unity does: life cycle, frames, fixed steps, invokes, coroutines,
    /// destroys at the end of the frame and scene loads.
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<GameObject> created = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static readonly List<(MonoBehaviour owner, string method, float time, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<(string name, AsyncOperation op, int frames)> loads = new List<(string, AsyncOperation, int)>();
        static int building;
        static bool inFrame;
        static float fixedTime;
        internal static string activeScene = "";
        internal static int frameCount;

        /// <summary>Clears every object, scene, timer, key and saved pref, as a fresh player.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            created.Clear();
            scenes.Clear();
            sceneOrder.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            loads.Clear();
            building = 0;
            inFrame = false;
            fixedTime = 0;
            activeScene = "";
            frameCount = 0;
            Time.Reset();
            Input.Reset();
            PlayerPrefs.DeleteAll();
            Physics2D.Reset();
            Application.quitRequested = false;
            // Seeds Random with 0, so every reset replays the same random sequence; Unity seeds it
            // differently on each start of the player.
            Random.InitState(0);
        }

        /// <summary>Registers the code that builds a scene: it creates the scene's objects and sets their fields.</summary>
        public static void RegisterScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name))
                sceneOrder.Add(name);
            scenes[name] = build;
        }

        /// <summary>A new prefab: outside the scene, never woken, copied live by Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            MakePrefab(go);
            return go;
        }

        static void MakePrefab(GameObject go)
        {
            go.isPrefab = true;
            objects.Remove(go);
            created.Remove(go);
            foreach (Transform child in go.transform.children)
                MakePrefab(child.gameObject);
        }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            inFrame = true;
            frameCount++;
            Time.Advance(deltaTime);
            ProcessLoads();
            RunStarts();
            float frameDelta = Time.deltaTime;
            fixedTime += frameDelta;
            while (fixedTime >= FixedStep - 1e-6f)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                Broadcast("FixedUpdate");
                Physics2D.Simulate(FixedStep);
            }
            Time.deltaTime = frameDelta;
            Broadcast("Update");
            RunInvokes();
            RunCoroutines(false);
            Broadcast("LateUpdate");
            RunCoroutines(true);
            FlushDestroys();
            inFrame = false;
            Input.EndFrame();
            ProcessLoads(true);
        }

        /// <summary>Runs frames at 60 a second for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.RoundToInt(seconds * 60f); i++)
                Step();
        }

        internal static IEnumerable<GameObject> LiveObjects()
        {
            return objects.Where(go => !go.destroyed).ToArray();
        }

        /// <summary>Calls the message on every started behaviour still active and enabled when its turn comes.</summary>
        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.Where(b => b.started).ToArray())
            {
                if (!b.destroyed && b.isActiveAndEnabled)
                    Call(b, message);
            }
        }

        static void RunStarts()
        {
            MonoBehaviour[] pending;
            while ((pending = behaviours.Where(b => !b.started && !b.destroyed && b.isActiveAndEnabled).ToArray()).Length > 0)
            {
                foreach (MonoBehaviour b in pending)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        // ---- objects and the life cycle ----

        internal static void OnCreated(GameObject go)
        {
            objects.Add(go);
            if (building > 0)
                created.Add(go);
        }

        internal static void OnComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (building == 0 && !go.isPrefab && go.activeInHierarchy)
                Wake(c);
        }

        static void Wake(Component c)
        {
            if (c.awoken || c.destroyed)
                return;
            c.awoken = true;
            if (c is MonoBehaviour b)
            {
                Serializer.FillNulls(b);
                behaviours.Add(b);
                Call(b, "Awake");
                if (b.enabled && b.gameObject.activeInHierarchy)
                    Call(b, "OnEnable");
            }
        }

        static void WakeAll(IEnumerable<GameObject> list)
        {
            foreach (GameObject go in list.ToArray())
            {
                if (go.destroyed || go.isPrefab || !go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                    Wake(c);
            }
        }

        internal static void OnActivationChanged(GameObject go, bool was)
        {
            if (go.isPrefab || building > 0 || was == go.activeInHierarchy)
                return;
            Propagate(go, go.activeInHierarchy, true);
        }

        internal static void OnParentChanged(GameObject go, bool was)
        {
            Transform parent = go.transform.parent;
            if (parent is not null && parent.gameObject.isPrefab && !go.isPrefab && !go.components.Any(c => c.awoken))
                MakePrefab(go);
            OnActivationChanged(go, was);
        }

        static void Propagate(GameObject go, bool nowActive, bool root)
        {
            if (!root && !go.activeSelf)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (nowActive)
                {
                    if (!c.awoken)
                        Wake(c);
                    else if (c is MonoBehaviour b && b.enabled)
                        Call(b, "OnEnable");
                }
                else if (c is MonoBehaviour b && c.awoken)
                {
                    if (b.enabled)
                        Call(b, "OnDisable");
                    StopCoroutines(b, r => true);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                Propagate(child.gameObject, nowActive, false);
        }

        internal static void OnEnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        // ---- messages ----

        internal static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out MethodInfo found))
                return found;
            for (Type t = type; t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args);
                if (found is not null)
                    break;
            }
            methods[(type, name, args)] = found;
            return found;
        }

        /// <summary>Calls the named message on the behaviour, if it has one. Returns whether it had one.</summary>
        internal static bool Call(MonoBehaviour b, string name, params object[] args)
        {
            MethodInfo m = Find(b.GetType(), name, args.Length);
            if (m is null)
                return false;
            try
            {
                object result = m.Invoke(b, args);
                // Any message whose method returns IEnumerator is started as a coroutine here,
                // Update and Awake included; Unity accepts this for Start and some event messages,
                // but reports an error for an Update that is a coroutine.
                if (result is IEnumerator routine && b.gameObject.activeInHierarchy)
                    StartCoroutine(b, routine, name);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        /// <summary>Sends a message with arguments to every behaviour of the object.</summary>
        internal static void Send(GameObject go, string name, params object[] args)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.destroyed && b.awoken)
                    Call(b, name, args);
            }
        }

        // ---- invokes and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add((owner, method, Time.time + time, repeat));
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method is null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (var item in invokes.ToArray())
            {
                if (item.time > Time.time || !invokes.Contains(item))
                    continue;
                invokes.Remove(item);
                if (item.owner.destroyed)
                    continue;
                if (item.repeat >= 0)
                    invokes.Add((item.owner, item.method, item.time + item.repeat, item.repeat));
                Call(item.owner, item.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner && which(c)).ToArray())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.waitUntil = null;
            c.atEndOfFrame = false;
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                object value = top.Current;
                int frame = frameCount;
                if (value is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (value is WaitForSeconds wait)
                {
                    float until = Time.time + wait.seconds;
                    c.waitUntil = () => Time.time >= until;
                }
                else if (value is WaitForEndOfFrame)
                    c.atEndOfFrame = true;
                else if (value is Coroutine other)
                    c.waitUntil = () => other.done;
                else if (value is AsyncOperation op)
                    c.waitUntil = () => op.isDone;
                else
                    c.waitUntil = () => frameCount > frame;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner.destroyed || c.atEndOfFrame != endOfFrame)
                    continue;
                if (endOfFrame || c.waitUntil())
                    Advance(c);
            }
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add((obj, Time.time + delay));
        }

        static void FlushDestroys()
        {
            foreach (var item in destroys.ToArray())
            {
                if (item.time > Time.time)
                    continue;
                destroys.Remove(item);
                DestroyNow(item.target);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy)
                        Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                    StopCoroutines(b, r => true);
                    invokes.RemoveAll(i => i.owner == b);
                    behaviours.Remove(b);
                }
                if (c is not Transform)
                    c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        // ---- instantiate ----

        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            int start = created.Count;
            building++;
            GameObject copy = CloneObject(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component from)
                    Serializer.CopyFields(from, pair.Value, map);
            }
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (rotation.HasValue)
                copy.transform.rotation = rotation.Value;
            building--;
            if (building == 0)
            {
                List<GameObject> mine = created.GetRange(start, created.Count - start);
                created.RemoveRange(start, created.Count - start);
                WakeAll(mine);
            }
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => c is not Transform))
            {
                Component twin = (Component)Activator.CreateInstance(c.GetType(), true);
                twin.Attach(copy);
                map[c] = twin;
            }
            foreach (Transform child in source.transform.children)
                CloneObject(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        // ---- scenes ----

        internal static void RequestLoad(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                if (op is not null)
                    op.isDone = true;
                return;
            }
            if (op is null && !inFrame)
                LoadNow(name);
            else
                loads.Add((name, op, op is null ? 0 : 3));
        }

        static void ProcessLoads(bool endOfFrame = false)
        {
            foreach (var item in loads.ToArray())
            {
                if (endOfFrame != (item.op is null))
                    continue;
                loads.Remove(item);
                if (item.frames > 0)
                {
                    // An async load here takes a fixed count of frame starts: progress goes 0.3,
                    // 0.6 and 0.9 on the first three, and the fourth loads the scene and sets
                    // progress to 1 and isDone; in Unity, progress and timing follow the real
                    // load.
                    item.op.progress = Mathf.Min(0.9f, item.op.progress + 0.3f);
                    loads.Add((item.name, item.op, item.frames - 1));
                    continue;
                }
                LoadNow(item.name);
                if (item.op is not null)
                {
                    item.op.progress = 1f;
                    item.op.isDone = true;
                }
            }
        }

        static void LoadNow(string name)
        {
            foreach (GameObject go in objects.Where(o => o.transform.parent is null && !o.dontDestroyOnLoad).ToArray())
                DestroyNow(go);
            destroys.RemoveAll(d => d.target.destroyed);
            activeScene = name;
            Time.timeSinceLevelLoad = 0;
            created.Clear();
            building++;
            scenes[name]();
            building--;
            List<GameObject> mine = created.ToList();
            created.Clear();
            WakeAll(mine);
            int index = sceneOrder.IndexOf(name);
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.destroyed && !Call(b, "OnLevelWasLoaded"))
                    Call(b, "OnLevelWasLoaded", index);
            }
        }

        internal static int SceneIndex(string name)
        {
            return sceneOrder.IndexOf(name);
        }
    }
}
