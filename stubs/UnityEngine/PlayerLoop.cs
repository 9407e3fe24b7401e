// Stand-in for the frame loop that Unity's player runs (not Unity API): PlayerLoop is the host API
// that the Launcher and the tests use to step frames; Scene keeps the live GameObjects and scripts
// and sends the lifecycle messages in Unity's order (Awake, OnEnable, Start, FixedUpdate, Update,
// LateUpdate, OnDisable, OnDestroy), and runs the delayed Destroy at the end of each frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // Set by Application.Quit; RunSeconds and RunUntil stop when it is set.
        public static bool quit;

        // When set, RunFrames and RunSeconds wait so that game time does not run ahead of the wall
        // clock (RunUntil always does).
        public static bool realTime;

        internal static bool s_InFrame;
        internal static bool s_InEndOfFrame;
        private static float s_FixedTime;

        // One frame: pending Starts, FixedUpdate steps, Update, Invoke, coroutines, LateUpdate,
        // pending destroys, end-of-frame coroutines, pending destroys.
        public static void Frame(float deltaTime)
        {
            s_InFrame = true;
            try
            {
                Time.BeginFrame(deltaTime);
                Scene.RunStarts();
                RunFixedUpdates();
                Scene.RunMessage("Update");
                Coroutines.RunInvokes();
                Coroutines.Resume(false);
                Scene.RunMessage("LateUpdate");
                Scene.ProcessDestroys();
                s_InEndOfFrame = true;
                Coroutines.Resume(true);
                s_InEndOfFrame = false;
                Scene.ProcessDestroys();
            }
            finally
            {
                s_InFrame = false;
                s_InEndOfFrame = false;
            }
        }

        private static void RunFixedUpdates()
        {
            float step = Time.fixedDeltaTime;
            if (step <= 0f)
            {
                return;
            }
            if (Time.time - s_FixedTime > Time.maximumDeltaTime)
            {
                s_FixedTime = Time.time - Time.maximumDeltaTime;
            }
            float frameDelta = Time.deltaTime;
            // Only Time.deltaTime is switched to the step here. Inside FixedUpdate, Unity also
            // makes Time.time read as Time.fixedTime, and nothing here sets that.
            Time.deltaTime = step;
            while (s_FixedTime + step <= Time.time + 1e-5f)
            {
                s_FixedTime += step;
                Scene.RunMessage("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
        }

        public static void RunFrames(int n, float deltaTime = 1f / 60)
        {
            Stopwatch wall = Stopwatch.StartNew();
            for (int i = 0; i < n; i++)
            {
                Frame(deltaTime);
                Pace(wall, (i + 1) * deltaTime, realTime);
            }
        }

        public static void RunSeconds(float seconds, float deltaTime = 1f / 60)
        {
            Stopwatch wall = Stopwatch.StartNew();
            float elapsed = 0f;
            while (elapsed < seconds && !quit)
            {
                Frame(deltaTime);
                elapsed += deltaTime;
                Pace(wall, elapsed, realTime);
            }
        }

        // Runs frames until done() holds (true), maxSeconds of game time pass or quit is set (false).
        // Game time is kept from running ahead of the wall clock, so work on other threads
        // (downloads, sockets) gets real time to finish.
        public static bool RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 1f / 60)
        {
            Stopwatch wall = Stopwatch.StartNew();
            float elapsed = 0f;
            while (!done())
            {
                if (elapsed >= maxSeconds || quit)
                {
                    return false;
                }
                Frame(deltaTime);
                elapsed += deltaTime;
                Pace(wall, elapsed, true);
            }
            return true;
        }

        private static void Pace(Stopwatch wall, float gameSeconds, bool enabled)
        {
            if (!enabled)
            {
                return;
            }
            double ahead = gameSeconds - wall.Elapsed.TotalSeconds;
            if (ahead > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(ahead));
            }
        }

        // Sends OnApplicationPause(paused) to every active script, as the player does when the app
        // goes to the background or comes back.
        public static void ApplicationPause(bool paused)
        {
            Scene.SendToAll("OnApplicationPause", paused);
        }

        // Destroys every object (OnDisable/OnDestroy are sent), clears coroutines and invokes,
        // resets Time, Input and the quit flag. Used between tests.
        public static void Reset()
        {
            Scene.Reset();
            Coroutines.Reset();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            AndroidJavaObject.calls.Clear();
            s_FixedTime = 0f;
            quit = false;
        }
    }

    internal static class Scene
    {
        private static readonly List<GameObject> s_Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> s_PendingDestroy = new List<Object>();

        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
        }

        // Live GameObjects (scene and asset ones), in creation order.
        internal static GameObject[] LiveObjects()
        {
            s_Objects.RemoveAll(go => go.m_Destroyed);
            return s_Objects.ToArray();
        }

        private static MonoBehaviour[] LiveBehaviours()
        {
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            return s_Behaviours.ToArray();
        }

        internal static void AttachComponent(GameObject go, Component component)
        {
            component.m_GameObject = go;
            go.m_Components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                s_Behaviours.Add(script);
                if (go.activeInHierarchy)
                {
                    Awaken(script);
                    UpdateEnabledState(script);
                }
            }
        }

        private static void Awaken(MonoBehaviour script)
        {
            if (!script.m_Awoken && !script.m_Destroyed)
            {
                script.m_Awoken = true;
                Messages.Call(script, "Awake");
            }
        }

        // Sends OnEnable or OnDisable when the script's effective state (enabled, awake, object
        // active in the hierarchy) differs from the last one it was told.
        internal static void UpdateEnabledState(MonoBehaviour script)
        {
            bool enabled = script.m_Enabled && script.m_Awoken && !script.m_Destroyed && script.m_GameObject != null && script.m_GameObject.activeInHierarchy;
            if (enabled == script.m_OnEnableCalled)
            {
                return;
            }
            script.m_OnEnableCalled = enabled;
            Messages.Call(script, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            bool active = go.activeInHierarchy;
            if (active == wasActive)
            {
                return;
            }
            if (active)
            {
                Activate(go.m_Transform);
            }
            else
            {
                Deactivate(go.m_Transform);
            }
        }

        private static void Activate(Transform t)
        {
            GameObject go = t.m_GameObject;
            foreach (Component c in go.m_Components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && go.activeInHierarchy)
                {
                    Awaken(script);
                    UpdateEnabledState(script);
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
            {
                if (child.m_GameObject.activeInHierarchy)
                {
                    Activate(child);
                }
            }
        }

        // Unity sends OnDisable and stops the coroutines of the scripts under a deactivated object.
        private static void Deactivate(Transform t)
        {
            foreach (Component c in t.m_GameObject.m_Components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null)
                {
                    UpdateEnabledState(script);
                    Coroutines.StopAll(script);
                }
            }
            foreach (Transform child in t.m_Children.ToArray())
            {
                Deactivate(child);
            }
        }

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour script in LiveBehaviours())
                {
                    if (script.m_Started || !script.m_OnEnableCalled || script.m_Destroyed)
                    {
                        continue;
                    }
                    any = true;
                    script.m_Started = true;
                    IEnumerator routine = Messages.Call(script, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        Coroutines.Start(script, routine);
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        internal static void RunMessage(string message)
        {
            foreach (MonoBehaviour script in LiveBehaviours())
            {
                if (!script.m_Started || !script.m_OnEnableCalled || script.m_Destroyed)
                {
                    continue;
                }
                MethodInfo method = Messages.Find(script.GetType(), message, false, null);
                if (method != null)
                {
                    Messages.Invoke(script, method, null);
                }
            }
        }

        internal static void SendToAll(string message, object value)
        {
            foreach (MonoBehaviour script in LiveBehaviours())
            {
                if (!script.m_Awoken || script.m_Destroyed || !script.m_GameObject.activeInHierarchy)
                {
                    continue;
                }
                MethodInfo method = Messages.Find(script.GetType(), message, true, value.GetType());
                if (method != null)
                {
                    Messages.Invoke(script, method, value);
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (Object.IsAlive(obj) && !s_PendingDestroy.Contains(obj))
            {
                s_PendingDestroy.Add(obj);
            }
        }

        internal static void ProcessDestroys()
        {
            while (s_PendingDestroy.Count > 0)
            {
                Object[] batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (Object obj in batch)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.IsAlive(obj))
            {
                return;
            }
            if (obj is GameObject)
            {
                DestroyGameObject((GameObject)obj);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. Destroy the game object instead.");
            }
            else if (obj is Component)
            {
                DestroyComponent((Component)obj);
            }
            else
            {
                // A ScriptableObject, or any other non-component Object, is only flagged. Unity
                // sends a ScriptableObject OnDisable and OnDestroy when it is destroyed, and no
                // message is sent here.
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyComponent(Component component)
        {
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                Shutdown(script);
            }
            if (component.m_GameObject != null)
            {
                component.m_GameObject.m_Components.Remove(component);
            }
            component.m_Destroyed = true;
        }

        // OnDisable (if it was enabled), OnDestroy (if it was awake), coroutines stopped.
        private static void Shutdown(MonoBehaviour script)
        {
            if (script.m_OnEnableCalled)
            {
                script.m_OnEnableCalled = false;
                Messages.Call(script, "OnDisable");
            }
            if (script.m_Awoken)
            {
                script.m_Awoken = false;
                Messages.Call(script, "OnDestroy");
            }
            Coroutines.StopAll(script);
        }

        private static void DestroyGameObject(GameObject go)
        {
            List<GameObject> nodes = new List<GameObject>();
            CollectSubtree(go.m_Transform, nodes);
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.m_Components.ToArray())
                {
                    MonoBehaviour script = c as MonoBehaviour;
                    if (script != null && !script.m_Destroyed)
                    {
                        Shutdown(script);
                    }
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null)
            {
                parent.m_Children.Remove(go.m_Transform);
            }
            foreach (GameObject node in nodes)
            {
                foreach (Component c in node.m_Components)
                {
                    c.m_Destroyed = true;
                }
                node.m_Destroyed = true;
            }
        }

        private static void CollectSubtree(Transform t, List<GameObject> nodes)
        {
            nodes.Add(t.m_GameObject);
            foreach (Transform child in t.m_Children.ToArray())
            {
                CollectSubtree(child, nodes);
            }
        }

        // Scene objects (not assets) that are active, and their components of the given type.
        internal static List<Object> FindObjects(Type type, bool firstOnly)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                }
                foreach (Component c in go.m_Components)
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        result.Add(c);
                    }
                }
                if (firstOnly && result.Count > 0)
                {
                    break;
                }
            }
            return result;
        }

        // GameObject.Find: an active object by name, or by path "a/b" ("/a/b": a is a root).
        internal static GameObject FindByPath(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split(new char[] { '/' }, 2);
            foreach (GameObject go in LiveObjects())
            {
                if (go.name != parts[0] || !go.activeInHierarchy || (rooted && go.m_Transform.m_Parent != null))
                {
                    continue;
                }
                if (parts.Length == 1)
                {
                    return go;
                }
                Transform found = go.m_Transform.Find(parts[1]);
                if (found != null && found.m_GameObject.activeInHierarchy)
                {
                    return found.m_GameObject;
                }
            }
            return null;
        }

        // Application.LoadLevel: every root object not kept by DontDestroyOnLoad is destroyed.
        internal static void DestroySceneRoots()
        {
            foreach (GameObject go in LiveObjects())
            {
                if (go.m_Transform.m_Parent == null && !go.m_IsAsset && !go.m_DontDestroyOnLoad)
                {
                    Destroy(go);
                }
            }
        }

        internal static void Reset()
        {
            s_PendingDestroy.Clear();
            foreach (GameObject go in LiveObjects())
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null)
                {
                    DestroyGameObject(go);
                }
            }
            foreach (GameObject go in s_Objects)
            {
                foreach (Component c in go.m_Components)
                {
                    c.m_Destroyed = true;
                }
                go.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_PendingDestroy.Clear();
        }
    }
}
