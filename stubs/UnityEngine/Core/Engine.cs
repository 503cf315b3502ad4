// The Unity engine stand-in's own frame loop (Unity can't be had here). It keeps the live objects,
// sends Unity's messages in Unity's order (Awake and OnEnable as objects become active, Start
// before the first Update, FixedUpdate with the physics step, Update, coroutines, LateUpdate, end
// of frame, then the destroys), loads the scenes that the start registered, and takes the input
// that the start feeds in: taps, swipes, keys, typed text and contacts. This class is the
// stand-in's public API for the start and the tests.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using UnityEngine.EventSystems;
    using UnityEngine.SceneManagement;

    public static class Engine
    {
        /// <summary>The simulated length of one frame, in unscaled seconds.</summary>
        public const float FrameStep = 1f / 60f;

        /// <summary>The frames over which a swipe moves, after the one it goes down in.</summary>
        private const int SwipeSteps = 4;

        internal static readonly List<GameObject> LiveObjects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly Scene DontDestroyScene = new Scene(-1, "DontDestroyOnLoad");

        private static readonly List<Component> deferred = new List<Component>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Action> posted = new List<Action>();
        private static readonly List<Action> input = new List<Action>();
        private static readonly List<KeyValuePair<int, KeyValuePair<LoadSceneMode, AsyncOperation>>> loads = new List<KeyValuePair<int, KeyValuePair<LoadSceneMode, AsyncOperation>>>();
        private static readonly List<Exception> exceptions = new List<Exception>();
        private static readonly List<string> logLines = new List<string>();
        private static readonly List<Scene> loadedScenes = new List<Scene>();

        private static int deferDepth;
        private static int assetDepth;
        private static int lastSceneHandle;
        private static Scene activeScene = new Scene(0, string.Empty);
        private static Scene? buildingScene;

        /// <summary>Raised by Reset, so that stand-ins with static state start afresh.</summary>
        internal static event Action Resetting;

        /// <summary>Set by Application.Quit: the start's run ends.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>Whether the log is also written to standard output.</summary>
        public static bool Echo { get; set; } = true;

        /// <summary>Exceptions that escaped a message or a coroutine (Unity logs them and goes on).</summary>
        public static IReadOnlyList<Exception> Exceptions
        {
            get { return exceptions; }
        }

        public static IReadOnlyList<string> LogLines
        {
            get { return logLines; }
        }

        /// <summary>The live objects of the loaded scenes, in the order they were made.</summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return LiveObjects.ToArray(); }
        }

        internal static Scene ActiveScene
        {
            get { return activeScene; }
        }

        internal static bool IsBuildingAssets
        {
            get { return assetDepth > 0; }
        }

        internal static Scene SceneForNewObjects
        {
            get { return buildingScene ?? activeScene; }
        }

        internal static void Log(string line)
        {
            logLines.Add(line);
            if (Echo)
            {
                Console.Out.WriteLine(line);
            }
        }

        internal static void LogException(Exception e)
        {
            exceptions.Add(e);
            Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        /// <summary>Runs an action at the start of the next frame, as SDK callbacks arrive.</summary>
        internal static void Post(Action action)
        {
            posted.Add(action);
        }

        /// <summary>Runs tasks on the frame loop, Unity's main thread (ContinueWithOnMainThread).</summary>
        internal static TaskScheduler MainThreadScheduler
        {
            get { return MainThread.Instance; }
        }

        /// <summary>
        /// While the returned scope is open, new GameObjects are prefab assets: outside the scenes,
        /// sent no messages; Instantiate makes live copies of them.
        /// </summary>
        public static IDisposable BuildingAssets()
        {
            assetDepth++;
            return new Scope(() => assetDepth--);
        }

        /// <summary>Destroys every object and starts time, input and the stand-ins afresh.</summary>
        public static void Reset()
        {
            foreach (GameObject go in LiveObjects.ToArray())
            {
                MarkDestroyed(go);
            }

            LiveObjects.Clear();
            Coroutines.Clear();
            deferred.Clear();
            destroys.Clear();
            posted.Clear();
            input.Clear();
            loads.Clear();
            exceptions.Clear();
            logLines.Clear();
            loadedScenes.Clear();
            deferDepth = 0;
            assetDepth = 0;
            activeScene = new Scene(0, string.Empty);
            buildingScene = null;
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            if (Resetting != null)
            {
                Resetting();
            }
        }

        /// <summary>Runs frames for that many unscaled seconds.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameStep / 2f;
            do
            {
                Frame();
            }
            while (Time.unscaledTime < end && !QuitRequested);
        }

        /// <summary>
        /// One frame, in Unity's order. It runs as a task on the main-thread scheduler, so that
        /// task continuations the game registers come back to the frame loop, never to another
        /// thread: runs repeat.
        /// </summary>
        public static void Frame()
        {
            new Task(RunFrame).RunSynchronously(MainThread.Instance);
        }

        private static void RunFrame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameStep;
            Time.unscaledTime += FrameStep;
            Time.deltaTime = FrameStep * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;

            RunLoads();
            RunPosted();
            SendStart();

            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (Rigidbody2D body in Live<Rigidbody2D>())
                {
                    body.Step(Time.fixedDeltaTime);
                }

                SendToAll("FixedUpdate");
            }

            Action[] events = input.ToArray();
            input.Clear();
            foreach (Action e in events)
            {
                e();
            }

            SendStart();
            SendToAll("Update");
            ResumeCoroutines(false);
            SendToAll("LateUpdate");
            ResumeCoroutines(true);
            RunDestroys();

            Input.keysDown.Clear();
            Input.keysUp.Clear();
            Input.pointerHeld = false;
        }

        /// <summary>Pointer down, up and click on the active object of that name, next frame.</summary>
        public static bool Tap(string name)
        {
            GameObject target = FindActive(name);
            if (target == null)
            {
                return false;
            }

            input.Add(() =>
            {
                if (!target.activeInHierarchy)
                {
                    return;
                }

                Vector3 position = target.transform.position;
                Input.mousePosition = position;
                Input.pointerHeld = true;
                PointerEventData data = new PointerEventData();
                Raise<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                Raise<IPointerUpHandler>(target, h => h.OnPointerUp(data));
                Raise<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            });
            return true;
        }

        /// <summary>
        /// A drag: the pointer goes down at the middle of the screen in the next frame, moves dx
        /// pixels along x over the frames after it, and goes up after the last of them.
        /// </summary>
        public static void Swipe(float dx)
        {
            Vector3 start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
            Action<int> hold = null;
            hold = step =>
            {
                Input.mousePosition = new Vector3(start.x + dx * step / SwipeSteps, start.y, 0f);
                Input.pointerHeld = true;
                if (step < SwipeSteps)
                {
                    input.Add(() => hold(step + 1));
                }
            };
            input.Add(() => hold(0));
        }

        /// <summary>The key goes down in the next frame and up in the one after.</summary>
        public static void Key(KeyCode key)
        {
            input.Add(() =>
            {
                Input.keysDown.Add(key);
                input.Add(() => Input.keysUp.Add(key));
            });
        }

        /// <summary>Text typed into the active object of that name (an InputField), next frame.</summary>
        public static bool Type(string name, string text)
        {
            GameObject target = FindActive(name);
            if (target == null || target.GetComponent<ITextInputHandler>() == null)
            {
                return false;
            }

            input.Add(() => target.GetComponent<ITextInputHandler>().OnTextInput(text));
            return true;
        }

        /// <summary>
        /// Two objects touched: each gets OnTriggerEnter2D with the other's collider when either
        /// collider is a trigger, else OnCollisionEnter2D, in the next frame's physics.
        /// </summary>
        public static bool Hit(string a, string b)
        {
            GameObject first = FindActive(a);
            GameObject second = FindActive(b);
            Collider2D firstCollider = first == null ? null : first.GetComponent<Collider2D>();
            Collider2D secondCollider = second == null ? null : second.GetComponent<Collider2D>();
            if (firstCollider == null || secondCollider == null)
            {
                return false;
            }

            input.Add(() => Contact(firstCollider, secondCollider));
            return true;
        }

        private static void Contact(Collider2D a, Collider2D b)
        {
            if (!a || !b || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
            {
                return;
            }

            bool trigger = a.isTrigger || b.isTrigger;
            foreach (KeyValuePair<Collider2D, Collider2D> pair in new[] { new KeyValuePair<Collider2D, Collider2D>(a, b), new KeyValuePair<Collider2D, Collider2D>(b, a) })
            {
                object argument = trigger ? (object)pair.Value : new Collision2D(pair.Value);
                string message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
                foreach (Behaviour behaviour in pair.Key.gameObject.GetComponents<Behaviour>())
                {
                    if (behaviour.isActiveAndEnabled)
                    {
                        Messages.Send(behaviour, message, argument);
                    }
                }
            }
        }

        /// <summary>
        /// The last made active object of that name; a copy's "(Clone)" suffix may be left out.
        /// </summary>
        public static GameObject FindActive(string name)
        {
            for (int i = LiveObjects.Count - 1; i >= 0; i--)
            {
                GameObject go = LiveObjects[i];
                if (go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"))
                {
                    return go;
                }
            }

            return null;
        }

        /// <summary>
        /// Unity's event system: from the object up its parents, the first one with an active
        /// handler gets the event on each of its handlers.
        /// </summary>
        private static void Raise<T>(GameObject target, Action<T> call) where T : class
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                T[] handlers = t.gameObject.GetComponents<T>().Where(h => !(h is Behaviour) || ((Behaviour)(object)h).isActiveAndEnabled).ToArray();
                if (handlers.Length == 0)
                {
                    continue;
                }

                foreach (T handler in handlers)
                {
                    try
                    {
                        call(handler);
                    }
                    catch (Exception e)
                    {
                        LogException(e);
                    }
                }

                return;
            }
        }

        internal static void Quit()
        {
            SendToAll("OnApplicationQuit");
            QuitRequested = true;
        }

        internal static void Register(GameObject go)
        {
            LiveObjects.Add(go);
        }

        internal static void BeginDefer()
        {
            deferDepth++;
        }

        /// <summary>
        /// Ends a scene build or a copy: the components made meanwhile get Awake and OnEnable
        /// now, in the order they were made, once all of them are wired.
        /// </summary>
        internal static void EndDefer()
        {
            deferDepth--;
            if (deferDepth > 0)
            {
                return;
            }

            Component[] waiting = deferred.ToArray();
            deferred.Clear();
            foreach (Component c in waiting)
            {
                c.pendingAwake = false;
            }

            foreach (Component c in waiting)
            {
                if (!c.isDestroyed && c.gameObject.activeInHierarchy)
                {
                    AwakeAndEnable(c);
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (deferDepth > 0)
            {
                c.pendingAwake = true;
                deferred.Add(c);
            }
            else if (c.gameObject.activeInHierarchy)
            {
                AwakeAndEnable(c);
            }
        }

        private static void AwakeAndEnable(Component c)
        {
            if (c.isDestroyed || c.pendingAwake || c.gameObject.isAsset)
            {
                return;
            }

            Behaviour behaviour = c as Behaviour;
            if (!c.awoken)
            {
                c.awoken = true;
                if (behaviour != null)
                {
                    Messages.Send(c, "Awake");
                }
            }

            if (behaviour != null && behaviour.enabled && !c.enabledSent && !c.isDestroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledSent = true;
                Messages.Send(c, "OnEnable");
            }
        }

        private static void Disable(Component c)
        {
            if (c.enabledSent)
            {
                c.enabledSent = false;
                Messages.Send(c, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!b.awoken || b.isDestroyed || b.gameObject.isAsset)
            {
                return;
            }

            if (b.enabled)
            {
                AwakeAndEnable(b);
            }
            else
            {
                Disable(b);
            }
        }

        /// <summary>
        /// The object became active or inactive in the hierarchy: messages go to its components,
        /// then to the children that follow it. Activation starts its particle systems anew;
        /// deactivation stops the coroutines.
        /// </summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.ComponentList.ToArray())
            {
                if (active)
                {
                    AwakeAndEnable(c);
                    if (c is ParticleSystem)
                    {
                        ((ParticleSystem)c).Activated();
                    }
                }
                else
                {
                    Disable(c);
                    MonoBehaviour mono = c as MonoBehaviour;
                    if (mono != null)
                    {
                        mono.StopAllCoroutines();
                    }
                }
            }

            foreach (Transform child in go.transform.Children.ToArray())
            {
                if (child.gameObject.activeSelf)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void RunDestroys()
        {
            KeyValuePair<Object, float>[] due = destroys.Where(d => d.Value <= Time.time).ToArray();
            destroys.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due)
            {
                DestroyNow(d.Key);
            }
        }

        /// <summary>
        /// OnDisable then OnDestroy (only for what was awoken), then the object compares equal
        /// to null.
        /// </summary>
        internal static void DestroyNow(Object obj)
        {
            if (!obj)
            {
                return;
            }

            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    ActivationChanged(go, false);
                }

                SendDestroy(go);
                go.transform.RemoveFromParent();
                MarkDestroyed(go);
            }
            else if (component != null && !(component is Transform))
            {
                Disable(component);
                if (component.awoken && component is Behaviour)
                {
                    Messages.Send(component, "OnDestroy");
                }

                if (component is MonoBehaviour)
                {
                    ((MonoBehaviour)component).StopAllCoroutines();
                }

                component.isDestroyed = true;
                component.gameObject.Detach(component);
            }
            else if (component == null)
            {
                Messages.Send(obj, "OnDisable");
                Messages.Send(obj, "OnDestroy");
                obj.isDestroyed = true;
            }
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.ComponentList.ToArray())
            {
                if (c.awoken && c is Behaviour && !c.isDestroyed)
                {
                    Messages.Send(c, "OnDestroy");
                }
            }

            foreach (Transform child in go.transform.Children.ToArray())
            {
                SendDestroy(child.gameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.Children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }

            foreach (Component c in go.ComponentList)
            {
                MonoBehaviour mono = c as MonoBehaviour;
                if (mono != null)
                {
                    mono.StopAllCoroutines();
                }

                c.isDestroyed = true;
            }

            go.isDestroyed = true;
            LiveObjects.Remove(go);
        }

        /// <summary>
        /// The scene loads at the start of the next frame, or, loaded in the background, of the
        /// one after: Unity's async loads span frames.
        /// </summary>
        internal static AsyncOperation RequestLoad(int buildIndex, LoadSceneMode mode, bool background = false)
        {
            AsyncOperation operation = new AsyncOperation { readyFrame = Time.frameCount + (background ? 2 : 1) };
            if (!SceneManager.registered.ContainsKey(buildIndex))
            {
                Debug.LogError("Scene with build index " + buildIndex + " couldn't be loaded because it has not been added to the build settings");
                return operation;
            }

            loads.Add(new KeyValuePair<int, KeyValuePair<LoadSceneMode, AsyncOperation>>(buildIndex, new KeyValuePair<LoadSceneMode, AsyncOperation>(mode, operation)));
            return operation;
        }

        /// <summary>
        /// A Single load destroys the objects of the loaded scenes (not those kept with
        /// DontDestroyOnLoad), then the registered build makes the new scene's objects, which
        /// get Awake and OnEnable once all are made.
        /// </summary>
        private static void RunLoads()
        {
            KeyValuePair<int, KeyValuePair<LoadSceneMode, AsyncOperation>>[] due = loads.Where(l => l.Value.Value.readyFrame <= Time.frameCount).ToArray();
            loads.RemoveAll(l => l.Value.Value.readyFrame <= Time.frameCount);
            foreach (KeyValuePair<int, KeyValuePair<LoadSceneMode, AsyncOperation>> load in due)
            {
                KeyValuePair<string, Action> registration = SceneManager.registered[load.Key];
                Scene scene = new Scene(++lastSceneHandle, registration.Key);
                if (load.Value.Key == LoadSceneMode.Single)
                {
                    foreach (GameObject go in LiveObjects.ToArray())
                    {
                        if (go && go.transform.parent == null && go.OwnScene != DontDestroyScene)
                        {
                            DestroyNow(go);
                        }
                    }

                    loadedScenes.Clear();
                    activeScene = scene;
                    Time.timeSinceLevelLoad = 0f;
                }

                loadedScenes.Add(scene);
                buildingScene = scene;
                BeginDefer();
                try
                {
                    registration.Value();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
                finally
                {
                    buildingScene = null;
                    EndDefer();
                }

                load.Value.Value.Complete();
            }
        }

        private static void RunPosted()
        {
            Action[] due = posted.ToArray();
            posted.Clear();
            foreach (Action action in due)
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    LogException(e);
                }
            }
        }

        private static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (GameObject go in LiveObjects.ToArray())
            {
                if (!go || !go.activeInHierarchy)
                {
                    continue;
                }

                foreach (Component c in go.ComponentList.ToArray())
                {
                    T t = c as T;
                    if (t != null && !c.isDestroyed)
                    {
                        yield return t;
                    }
                }
            }
        }

        private static void SendStart()
        {
            foreach (Behaviour b in Live<Behaviour>())
            {
                if (b.awoken && b.enabledSent && !b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Messages.Send(b, "Start");
                }
            }
        }

        private static void SendToAll(string message)
        {
            foreach (Behaviour b in Live<Behaviour>())
            {
                if (b.started && b.enabledSent && b.isActiveAndEnabled && Messages.Has(b.GetType(), message, 0))
                {
                    Messages.Send(b, message);
                }
            }
        }

        /// <summary>The stand-in's call for the app going to the background or coming back.</summary>
        public static void Pause(bool paused)
        {
            foreach (Behaviour b in Live<Behaviour>())
            {
                if (b.awoken && b.isActiveAndEnabled)
                {
                    Messages.Send(b, "OnApplicationFocus", !paused);
                    Messages.Send(b, "OnApplicationPause", paused);
                }
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            Coroutines.RemoveAll(c => c.IsDone);
            foreach (Coroutine coroutine in Coroutines.ToArray())
            {
                if (coroutine.CanResume(endOfFrame))
                {
                    coroutine.Step();
                }
            }
        }

        /// <summary>Runs queued tasks at the start of the next frame, inline ones at once.</summary>
        private sealed class MainThread : TaskScheduler
        {
            internal static readonly MainThread Instance = new MainThread();

            protected override void QueueTask(Task task)
            {
                Post(() => this.TryExecuteTask(task));
            }

            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued)
            {
                return this.TryExecuteTask(task);
            }

            protected override IEnumerable<Task> GetScheduledTasks()
            {
                return Enumerable.Empty<Task>();
            }
        }

        private sealed class Scope : IDisposable
        {
            private Action onDispose;

            internal Scope(Action onDispose)
            {
                this.onDispose = onDispose;
            }

            public void Dispose()
            {
                if (this.onDispose != null)
                {
                    this.onDispose();
                    this.onDispose = null;
                }
            }
        }
    }
}
