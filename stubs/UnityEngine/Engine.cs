// Stand-in for the Unity player loop, and the face a host uses to play Unity's part: scenes, prefabs, frames, input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances the clock by this fixed sixtieth of a second, whatever time really
        /// passes, unlike Unity, where Time.deltaTime is measured from the previous frame.
        /// </summary>
        const float FrameTime = 1f / 60f;

        static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static readonly Queue<Touch[]> touchFrames = new Queue<Touch[]>();
        static int building;
        static float fixedTime;
        static string pendingLoad;

        internal static readonly List<KeyCode> keysDown = new List<KeyCode>();
        internal static Touch[] touches = new Touch[0];
        internal static string clickName, typedText;
        internal static int clickIndex, typedField;

        public static string SceneName { get; private set; }
        internal static int SceneIndex { get; private set; }
        public static bool QuitRequested { get; set; }
        public static string LastOpenedUrl { get; internal set; }

        /// <summary>What the last OnGUI pass drew, GUIText texts with it.</summary>
        public static IList<DrawnControl> Drawn { get; private set; }

        static Engine()
        {
            Drawn = new List<DrawnControl>();
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at, rate;
        }

        // ---- the host's face ----

        /// <summary>Scenes are registered in build order, so the first is level 0.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        public static void RegisterResource(string path, Object obj) { resources[path] = obj; }

        internal static bool TryResource(string path, out Object obj) { return resources.TryGetValue(path, out obj); }

        /// <summary>Runs host code that makes objects without waking them.</summary>
        public static void Build(Action make)
        {
            building++;
            try { make(); }
            finally { building--; }
        }

        /// <summary>Takes an object and its children out of the scene, to be instantiated later.</summary>
        public static GameObject Prefab(GameObject root)
        {
            SetInScene(root, false);
            return root;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>Forgets the scene, time, input and timers, and the cached PlayerPrefs; keeps the registrations.</summary>
        public static void Reset()
        {
            foreach (GameObject g in scene.ToList())
                MarkDestroyed(g);
            scene.Clear();
            coroutines.Clear();
            invocations.Clear();
            destroys.Clear();
            touchFrames.Clear();
            keysDown.Clear();
            touches = new Touch[0];
            clickName = typedText = null;
            pendingLoad = null;
            SceneName = null;
            QuitRequested = false;
            LastOpenedUrl = null;
            Drawn = new List<DrawnControl>();
            Time.Reset();
            fixedTime = 0;
            PlayerPrefs.Forget();
        }

        public static void LoadScene(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
                throw new ArgumentException("Scene '" + name + "' is not registered");
            foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList())
                DestroyNow(g);
            scene.Clear();
            SceneName = name;
            SceneIndex = index;
            Build(scenes[index].Value);
            foreach (GameObject g in scene.ToList())
                Wake(g);
        }

        internal static void RequestLoad(string name) { pendingLoad = name; }

        internal static string SceneNameAt(int index) { return scenes[index].Key; }

        public static void Click(string name, int nth = 0)
        {
            clickName = name;
            clickIndex = nth;
        }

        /// <summary>Types text into the n-th text field (from 1) of the next OnGUI pass.</summary>
        public static void Type(int n, string text)
        {
            typedField = n;
            typedText = text;
        }

        public static void Key(KeyCode key) { keysDown.Add(key); }

        /// <summary>One finger: Began, Moved by dx,dy spread over the time, Ended.</summary>
        public static void Touch(float dx, float dy, float seconds)
        {
            int moves = Math.Max(1, (int)Math.Round(seconds / FrameTime) - 2);
            Vector2 at = new Vector2(Screen.width / 2f, Screen.height / 4f), step = new Vector2(dx / moves, dy / moves);
            touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Began, position = at } });
            for (int i = 0; i < moves; i++)
            {
                at = at + step;
                touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Moved, position = at, deltaPosition = step } });
            }
            touchFrames.Enqueue(new[] { new Touch { phase = TouchPhase.Ended, position = at } });
        }

        public static bool TouchPending { get { return touchFrames.Count > 0; } }

        /// <summary>A tap on a scene object, as Unity's OnMouseDown.</summary>
        public static void Tap(GameObject target) { SendToObject(target, "OnMouseDown"); }

        /// <summary>Plays frames for the given seconds of real time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime) && !QuitRequested; i++)
                Step();
        }

        /// <summary>One frame: time, fixed steps and physics, Update, coroutines, Invoke timers, OnGUI, destroys, a pending load.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            touches = touchFrames.Count > 0 ? touchFrames.Dequeue() : new Touch[0];

            foreach (Behaviour b in Live().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }

            float frameDelta = Time.deltaTime;
            fixedTime += frameDelta;
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            // Only FixedUpdate, Update and OnGUI are broadcast; LateUpdate is never sent here,
            // whereas Unity calls it after Update each frame.
            Broadcast("Update");
            TickCoroutines();
            TickInvocations();

            GUI.BeginPass();
            // OnGUI runs once per frame here, with the host's click and typed text handed to that
            // single call; Unity calls OnGUI several times a frame, for layout, for repaint and
            // for each input event.
            Broadcast("OnGUI");
            Drawn = GUI.EndPass(SceneObjects().Select(g => g.GetComponent<GUIText>()).Where(t => t != null && t.enabled));
            clickName = typedText = null;
            keysDown.Clear();

            foreach (KeyValuePair<Object, float> d in destroys.Where(d => d.Value <= Time.time).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }

            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
        }

        /// <summary>The scene's name, what was drawn, then the active objects with tag and position.</summary>
        public static IEnumerable<string> Describe()
        {
            yield return "scene " + SceneName;
            foreach (DrawnControl c in Drawn)
                yield return c.ToString();
            foreach (GameObject g in SceneObjects())
                yield return "object " + g.name + " [" + g.tag + "] " + g.transform.position;
        }

        // ---- the scene ----

        internal static void Add(GameObject g)
        {
            g.inScene = true;
            scene.Add(g);
        }

        internal static void SetInScene(GameObject g, bool inScene)
        {
            if (g.inScene != inScene)
            {
                g.inScene = inScene;
                if (inScene)
                    scene.Add(g);
                else
                    scene.Remove(g);
            }
            foreach (Transform child in g.transform.children)
                SetInScene(child.gameObject, inScene);
        }

        /// <summary>Active objects in the scene, in the order they came.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return scene.Where(g => !g.destroyed && g.activeInHierarchy).ToList();
        }

        static IEnumerable<Behaviour> Live()
        {
            return SceneObjects().SelectMany(g => g.components.OfType<Behaviour>().ToList())
                .Where(b => b.awoken && b.enabled && !b.destroyed).ToList();
        }

        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy || g.destroyed)
                return;
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                WakeBehaviour(b);
        }

        static void WakeBehaviour(Behaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
                Send(b, "OnEnable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (building == 0 && c is Behaviour && c.gameObject.inScene && c.gameObject.activeInHierarchy)
                WakeBehaviour((Behaviour)c);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (!g.inScene || building > 0)
                return;
            foreach (GameObject o in Hierarchy(g))
            {
                if (nowActive)
                    Wake(o);
                else
                    SendOnDisable(o);
            }
        }

        static void SendOnDisable(GameObject g)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.awoken && b.enabled).ToList())
                Send(b, "OnDisable");
        }

        static IEnumerable<GameObject> Hierarchy(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                foreach (GameObject o in Hierarchy(c.gameObject))
                    yield return o;
        }

        // ---- messages ----

        static void Broadcast(string message)
        {
            foreach (Behaviour b in Live())
                if (b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                    Send(b, message);
        }

        internal static void SendToObject(GameObject g, string message, params object[] args)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
                if (!b.destroyed && b.awoken)
                    Send(b, message, args);
        }

        /// <summary>Calls a message by name, private ones too; an exception is logged and the frame goes on.</summary>
        internal static object Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = Method(b.GetType(), message, args.Length);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
                return null;
            }
        }

        static MethodInfo Method(Type type, string name, int argCount)
        {
            string key = type.FullName + "." + name + "/" + argCount;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
            methods[key] = m;
            return m;
        }

        internal static void LogException(Exception e)
        {
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message);
            Application.CallLog(e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            Advance(c);
            if (!c.done)
                coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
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
                c.done = true;
                LogException(e);
                return;
            }
            c.waitingFor = c.routine.Current;
            WaitForSeconds w = c.waitingFor as WaitForSeconds;
            if (w != null)
                c.waitingFor = Time.time + w.seconds;
        }

        static void TickCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                    c.done = true;
                if (c.done || c.lastFrame >= Time.frameCount)
                    continue;
                // Only a float deadline from WaitForSeconds and a yielded Coroutine make a routine
                // wait; any other yielded value resumes it on the next frame after Update, whereas
                // Unity resumes WaitForEndOfFrame and WaitForFixedUpdate at other points of the
                // frame.
                bool ready = c.waitingFor is float ? Time.time >= (float)c.waitingFor
                    : c.waitingFor is Coroutine ? ((Coroutine)c.waitingFor).done : true;
                if (ready)
                    Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => i.owner == owner && i.method == method);
        }

        static void TickInvocations()
        {
            foreach (Invocation i in invocations.ToList())
            {
                if (i.owner.destroyed)
                {
                    invocations.Remove(i);
                    continue;
                }
                if (Time.time < i.at || !invocations.Contains(i))
                    continue;
                if (i.rate > 0)
                    i.at += i.rate;
                else
                    invocations.Remove(i);
                Send(i.owner, i.method);
            }
        }

        // ---- Instantiate and Destroy ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            Build(() => copy = CopyHierarchy(source, null, map));
            copy.name = source.name + "(Clone)";
            copy.transform.position = position ?? source.transform.position;
            copy.transform.rotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            foreach (GameObject g in Hierarchy(copy).ToList())
                Wake(g);
            return map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            g.tag = source.tag;
            g.SetActive(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            if (parent != null)
                g.transform.parent = parent;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localRotation = source.transform.localRotation;
            g.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                CopyHierarchy(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>Copies what Unity serialises: the public fields of scripts, all fields of the engine's own components.</summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour)
                ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            // Scripts get only their public fields: unlike Unity, private fields marked
            // SerializeField keep their defaults, and non-Object values such as lists are copied
            // by reference, so the clone shares them with the original; only arrays of Objects are
            // rebuilt.
            bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engineType || f.IsPublic)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            Object mapped;
            if (!ReferenceEquals(o, null))
                return map.TryGetValue(o, out mapped) ? mapped : o;
            Array array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            return value;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj != null)
                destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        /// <summary>
        /// Destroying sends OnDisable but never OnDestroy here, unlike Unity, which also sends
        /// OnDestroy.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            GameObject g = obj as GameObject;
            if (g == null)
            {
                Component c = (Component)obj;
                if (c is Behaviour && ((Behaviour)c).awoken && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy)
                    Send((Behaviour)c, "OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (g.inScene && g.activeInHierarchy)
                foreach (GameObject o in Hierarchy(g).ToList())
                    SendOnDisable(o);
            if (g.transform.parent != null)
                g.transform.parent.children.Remove(g.transform);
            MarkDestroyed(g);
        }

        static void MarkDestroyed(GameObject g)
        {
            foreach (GameObject o in Hierarchy(g).ToList())
            {
                o.destroyed = true;
                foreach (Component c in o.components)
                    c.destroyed = true;
                scene.Remove(o);
            }
        }
    }
}
