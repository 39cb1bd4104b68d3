// Stand-in for the engine's player loop: the scene's objects, script messages frame by frame, destruction and scene loads.
// The host and the tests drive it: Frame(), Run(frames), Reset(), AddSceneComponent<T>(go).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineLoop
    {
        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(Object obj, double due)> delayedDestroy = new List<(Object, double)>();
        static readonly List<AsyncOperation> pendingLoads = new List<AsyncOperation>();

        // One frame: Start of new scripts, FixedUpdate, Update, Invoke, coroutines, LateUpdate,
        // end-of-frame coroutines, then the objects that Destroy marked are removed.
        public static void Frame()
        {
            Time.BeginFrame();
            RunPendingLoads();
            RunStarts();
            while (Time.s_FixedTime + Time.fixedDeltaTime <= Time.s_Time + 1e-9)
            {
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixedUpdate = true;
                try { ForEachRunning("FixedUpdate", false); }
                finally { Time.s_InFixedUpdate = false; }
            }
            ForEachRunning("Update", true);
            Invokes.Run();
            Coroutines.Resume(Coroutines.Phase.Update);
            ForEachRunning("LateUpdate", false);
            Coroutines.Resume(Coroutines.Phase.EndOfFrame);
            ProcessDestroys();
            Input.EndFrame();
            sceneObjects.RemoveAll(go => go.m_Destroyed);
            behaviours.RemoveAll(mb => mb.m_Destroyed);
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        // Destroys every object and resets time, input, PlayerPrefs memory, the scene record, loaded assets and the screen.
        public static void Reset()
        {
            // OnDestroy may make new objects; those go in a second pass, what is left after that is just dropped
            for (int pass = 0; pass < 2; pass++)
                foreach (GameObject go in sceneObjects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
            foreach (GameObject go in sceneObjects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            sceneObjects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            delayedDestroy.Clear();
            pendingLoads.Clear();
            Coroutines.Reset();
            Invokes.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            SceneManagement.SceneManager.Reset();
            Resources.Reset();
            Application.Reset();
            Screen.Reset();
        }

        // Adds T as loading a scene would: Resources/SceneData/<T>.json is applied with JsonUtility.FromJsonOverwrite before Awake.
        public static T AddSceneComponent<T>(GameObject go) where T : Component
        {
            return (T)AddComponent(go, typeof(T), c =>
            {
                string file = Resources.FindFile("SceneData/" + typeof(T).Name, ".json");
                if (file != null) JsonUtility.FromJsonOverwrite(File.ReadAllText(file), c);
            });
        }

        // ---- objects ----

        internal static void RegisterGameObject(GameObject go) => sceneObjects.Add(go);

        internal static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>(sceneObjects.Count);
            foreach (GameObject go in sceneObjects)
                if (!go.m_Destroyed) list.Add(go);
            return list;
        }

        internal static int RootIndex(GameObject go)
        {
            int i = 0;
            foreach (GameObject g in sceneObjects)
            {
                if (g.m_Destroyed || g.m_Transform.m_Parent != null) continue;
                if (ReferenceEquals(g, go)) return i;
                i++;
            }
            return 0;
        }

        internal static IEnumerable<Object> FindSceneObjects(Type type, bool includeInactive)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static Component AddComponent(GameObject go, Type type, Action<Component> beforeAwake)
        {
            if (Object.IsNull(go)) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
            Component c = CreateComponent(go, type);
            if (c == null) return null;
            Serialization.ApplyDefaults(c);
            beforeAwake?.Invoke(c);
            Activate(c);
            return c;
        }

        // Makes the component and attaches it, without messages (Instantiate copies fields before Awake).
        internal static Component CreateComponent(GameObject go, Type type, bool addRequired = true)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
            {
                Debug.LogError("AddComponent asking for invalid type " + type);
                return null;
            }
            // Only the first type of each RequireComponent attribute is added here. Unity adds
            // every type the attribute names, up to three.
            if (addRequired)
                foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                    if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null && req.m_Type0 != typeof(Transform)) go.AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb && !go.m_IsAsset) behaviours.Add(mb);
            return c;
        }

        // Awake (and OnEnable) for a new component when its object is active in the scene.
        internal static void Activate(Component c)
        {
            if (c is MonoBehaviour mb && !mb.m_GameObject.m_IsAsset && mb.m_GameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (mb.m_Destroyed) return;
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Lifecycle(mb, "Awake");
            }
            if (!mb.m_Destroyed && mb.enabled && !mb.m_EnableCalled && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_EnableCalled = true;
                Messages.Lifecycle(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_EnableCalled) return;
            mb.m_EnableCalled = false;
            Messages.Lifecycle(mb, "OnDisable");
        }

        // Runs a change of activity or parent and sends Awake/OnEnable/OnDisable to the objects whose activity it changed.
        internal static void ChangeHierarchy(GameObject root, Action change)
        {
            var tree = new List<GameObject>();
            Collect(root, tree);
            var before = new bool[tree.Count];
            for (int i = 0; i < tree.Count; i++) before[i] = tree[i].activeInHierarchy;
            change();
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject go = tree[i];
                if (go.m_IsAsset || go.m_Destroyed) continue;
                bool now = go.activeInHierarchy;
                if (now == before[i]) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (now)
                    {
                        if (go.activeInHierarchy) AwakeAndEnable(mb);
                    }
                    else
                    {
                        Disable(mb);
                        Coroutines.StopAll(mb);
                    }
                }
            }
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.m_GameObject, list);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || mb.m_GameObject == null || mb.m_GameObject.m_IsAsset) return;
            if (!mb.m_Awoken || !mb.m_GameObject.activeInHierarchy) return;
            if (mb.enabled)
            {
                if (!mb.m_EnableCalled)
                {
                    mb.m_EnableCalled = true;
                    Messages.Lifecycle(mb, "OnEnable");
                }
            }
            else Disable(mb);
        }

        // ---- destruction ----

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f) delayedDestroy.Add((obj, Time.s_Time + t));
            else if (!pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
        }

        static void ProcessDestroys()
        {
            for (int i = delayedDestroy.Count - 1; i >= 0; i--)
            {
                if (delayedDestroy[i].due <= Time.s_Time + 1e-6)
                {
                    if (!pendingDestroy.Contains(delayedDestroy[i].obj)) pendingDestroy.Add(delayedDestroy[i].obj);
                    delayedDestroy.RemoveAt(i);
                }
            }
            // OnDestroy may destroy more; those go in the same pass
            for (int guard = 0; pendingDestroy.Count > 0 && guard < 100; guard++)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    DestroyGameObject(go);
                    break;
                case Transform _:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                    break;
                case Component c:
                    if (c is MonoBehaviour mb)
                    {
                        Disable(mb);
                        if (mb.m_Awoken) Messages.Lifecycle(mb, "OnDestroy");
                        Coroutines.StopAll(mb);
                    }
                    c.m_Destroyed = true;
                    c.m_GameObject?.m_Components.Remove(c);
                    break;
                default:
                    obj.m_Destroyed = true;
                    break;
            }
        }

        static void DestroyGameObject(GameObject root)
        {
            var tree = new List<GameObject>();
            Collect(root, tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb) Disable(mb);
            foreach (GameObject go in tree)
                foreach (Component c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Messages.Lifecycle(mb, "OnDestroy");
            foreach (GameObject go in tree)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
                }
            }
            root.m_Transform.m_Parent?.m_Children.Remove(root.m_Transform);
        }

        // ---- scenes ----

        // Drops, at the end of this frame, every root object that DontDestroyOnLoad does not keep.
        internal static void UnloadScene()
        {
            foreach (GameObject go in SceneObjects())
                if (go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad) ScheduleDestroy(go, 0f);
        }

        internal static void AddPendingLoad(AsyncOperation op) => pendingLoads.Add(op);

        static void RunPendingLoads()
        {
            foreach (AsyncOperation op in pendingLoads.ToArray())
            {
                if (!op.allowSceneActivation)
                {
                    op.m_Progress = 0.9f;
                    continue;
                }
                pendingLoads.Remove(op);
                op.Complete();
            }
        }

        // ---- the loop's messages ----

        static bool Running(MonoBehaviour mb)
            => !mb.m_Destroyed && mb.m_Awoken && mb.enabled && !mb.m_GameObject.m_IsAsset && mb.m_GameObject.activeInHierarchy;

        // A message for every awoken script of the active objects (OnApplicationQuit).
        internal static void SendToActive(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy) Messages.Lifecycle(mb, message);
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (!mb.m_Started && Running(mb)) CallStart(mb);
        }

        static void CallStart(MonoBehaviour mb)
        {
            mb.m_Started = true;
            Messages.Lifecycle(mb, "Start");
        }

        // Start comes before the first Update; FixedUpdate and LateUpdate wait for it.
        static void ForEachRunning(string message, bool startFirst)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!Running(mb)) continue;
                if (!mb.m_Started)
                {
                    if (!startFirst) continue;
                    CallStart(mb);
                    if (!Running(mb)) continue;
                }
                Messages.Lifecycle(mb, message);
            }
        }
    }
}
