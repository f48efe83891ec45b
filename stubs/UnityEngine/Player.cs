/*
 * Stand-in for the game engine's player (Unity's runtime): it keeps the scenes the host registers,
 * loads them by name (a scene's objects get Awake once all are built; DontDestroyOnLoad objects
 * stay), and runs frames with a fixed step: next-frame calls, mouse and UI pointer events, Start
 * and Update, coroutines, then the deferred Destroy and scene loads. Run reads typed input, one
 * command a line, and runs frames between them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 60f;

        internal sealed class SceneData
        {
            public string name;
            public bool loaded = true;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static SceneData activeScene;
        internal static SceneData dontDestroyOnLoad;
        internal static string pendingScene;
        internal static bool building;
        internal static bool quit;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<Action> nextFrame = new List<Action>();
        static GameObject pressed;
        static PointerEventData pointerData;
        static Vector3 mousePosition;
        static GameObject hovered;
        static GameObject mouseDownOn;
        static bool mouseDownPending;
        static bool mouseUpPending;

        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool HasQuit { get { return quit; } }

        /// <summary>Registers a scene: the action builds its objects, as the engine would load them.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>A new run: every object, routine and input of an earlier run is gone.</summary>
        public static void Reset()
        {
            foreach (var o in objects.ToList())
            {
                o.DestroyTree();
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            nextFrame.Clear();
            Input.held.Clear();
            Input.down.Clear();
            Input.currentTouches = new Touch[0];
            pressed = hovered = mouseDownOn = null;
            mouseDownPending = mouseUpPending = quit = false;
            Time.timeScale = 1f;
            Time.time = Time.unscaledTime = 0f;
            Time.frameCount = 0;
            activeScene = null;
            dontDestroyOnLoad = new SceneData { name = "DontDestroyOnLoad" };
        }

        /// <summary>Loads the first scene; objects made before it (the prefabs) stay outside the scenes.</summary>
        public static void Start(string firstScene)
        {
            LoadScene(firstScene);
        }

        public static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        internal static IEnumerable<GameObject> LoadedObjects()
        {
            return objects.Where(o => o.InLoadedScene);
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (var o in objects.Where(o => activeScene != null && o.scene == activeScene && o.transform.parent == null).ToList())
            {
                o.DestroyTree();
            }
            if (activeScene != null)
            {
                activeScene.loaded = false;
            }
            activeScene = new SceneData { name = name };
            building = true;
            try
            {
                scenes[name]();
            }
            finally
            {
                building = false;
            }
            foreach (var o in objects.Where(o => o.scene == activeScene && o.transform.parent == null).ToList())
            {
                o.AwakeTree();
            }
        }

        /// <summary>
        /// Only a parameterless method is found, and its return value is dropped. So an IEnumerator
        /// Start never runs its body, where Unity runs such a Start as a coroutine.
        /// </summary>
        static void Send(Component target, string message)
        {
            var key = (target.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = target.GetType(); method == null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[key] = method;
            }
            if (method != null && target != null)
            {
                Catch(() => method.Invoke(target, null));
            }
        }

        static void SendAll(GameObject target, string message)
        {
            foreach (var c in target.components.ToList())
            {
                Send(c, message);
            }
        }

        static void Catch(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += FrameTime;

            var calls = nextFrame;
            nextFrame = new List<Action>();
            calls.ForEach(c => Catch(c));

            UpdateMouse();
            // OnUpdateSelected is sent only while the UI pointer is held on an object. Unity sends
            // it every frame to the selected object, which stays selected after the pointer is
            // released.
            if (pressed != null)
            {
                foreach (var handler in pressed.components.OfType<IUpdateSelectedHandler>().ToList())
                {
                    Catch(() => handler.OnUpdateSelected(pointerData));
                }
            }

            // Of the per-frame messages, only Start and Update are sent here. FixedUpdate,
            // LateUpdate, OnEnable and OnDestroy, which Unity also calls, never run. deltaTime is
            // always the fixed step times timeScale, where Unity's varies with real frame time.
            var behaviours = LoadedObjects().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => b.awoken && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (var b in behaviours.Where(b => b.started))
            {
                Send(b, "Update");
            }

            // The newest first, so that a routine waiting for another resumes as soon as it ends.
            foreach (var c in Enumerable.Reverse(coroutines.ToList()).Where(c => !c.done && c.Ready))
            {
                Catch(() =>
                {
                    try
                    {
                        c.Step();
                    }
                    catch
                    {
                        c.done = true;
                        throw;
                    }
                });
            }
            coroutines.RemoveAll(c => c.done);

            var destroy = pendingDestroy.ToList();
            pendingDestroy.Clear();
            destroy.ForEach(Object.DestroyImmediate);
            if (pendingScene != null)
            {
                LoadScene(pendingScene);
            }
            objects.RemoveAll(o => o.destroyed);

            Input.down.Clear();
            foreach (var key in Input.held.Keys.ToList())
            {
                if (--Input.held[key] <= 0)
                {
                    Input.held.Remove(key);
                }
            }
            Input.currentTouches = new Touch[0];
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !quit; i++)
            {
                Frame();
            }
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Wait(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / FrameTime));
        }

        // ---- Input, as the host's devices give it ----

        /// <summary>Holds a key down for the next frames.</summary>
        public static void HoldKey(KeyCode key, int frames)
        {
            Input.held[key] = frames;
            Input.down.Add(key);
        }

        /// <summary>One touch with this tap count in the next frame.</summary>
        public static void Tap(int tapCount)
        {
            Input.currentTouches = new[] { new Touch { tapCount = tapCount } };
        }

        /// <summary>The mouse at a world point: the nearest collider under it, unless it ignores raycasts, gets the mouse messages.</summary>
        public static void MoveMouse(Vector2 worldPoint)
        {
            mousePosition = worldPoint;
        }

        public static void MouseDown() { mouseDownPending = true; }
        public static void MouseUp() { mouseUpPending = true; }

        /// <summary>
        /// Only objects with a BoxCollider2D can be hit, and only OnMouseDown, OnMouseOver,
        /// OnMouseUp and OnMouseExit are sent. Unity also raycasts other colliders and sends
        /// OnMouseEnter, OnMouseDrag and OnMouseUpAsButton.
        /// </summary>
        static void UpdateMouse()
        {
            GameObject hit = LoadedObjects()
                .Where(o => o.layer != LayerMask.NameToLayer("Ignore Raycast") && o.GetComponent<BoxCollider2D>() != null && o.GetComponent<BoxCollider2D>().bounds.Contains(mousePosition))
                .OrderBy(o => o.transform.position.z).FirstOrDefault();
            if (hovered != hit && hovered != null)
            {
                SendAll(hovered, "OnMouseExit");
            }
            hovered = hit;
            if (mouseDownPending && hit != null)
            {
                mouseDownOn = hit;
                SendAll(hit, "OnMouseDown");
            }
            if (hovered != null)
            {
                SendAll(hovered, "OnMouseOver");
            }
            if (mouseUpPending && mouseDownOn != null)
            {
                SendAll(mouseDownOn, "OnMouseUp");
                mouseDownOn = null;
            }
            mouseDownPending = mouseUpPending = false;
        }

        /// <summary>Finds an active object by name, or by a path such as "GridOpacity/Slider".</summary>
        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            Transform found = GameObject.Find(names[0])?.transform;
            foreach (var name in names.Skip(1))
            {
                found = found?.Find(name);
            }
            return found?.gameObject;
        }

        static GameObject Target(string path)
        {
            GameObject target = Find(path);
            for (Transform t = target?.transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && (!group.interactable || !group.blocksRaycasts))
                {
                    return null;
                }
            }
            return target;
        }

        /// <summary>The UI pointer pressed on an object, at a screen point or at the object.</summary>
        public static bool Press(string path, Vector2? screenPoint = null)
        {
            Release();
            GameObject target = Target(path);
            if (target == null)
            {
                return false;
            }
            pressed = target;
            pointerData = new PointerEventData { position = screenPoint ?? (Vector2)target.transform.position };
            foreach (var handler in target.components.OfType<IPointerDownHandler>().ToList())
            {
                Catch(() => handler.OnPointerDown(pointerData));
            }
            return true;
        }

        /// <summary>
        /// Only moves the pointer position, with no drag messages sent. Unity's event system sends
        /// begin-drag, drag and end-drag events to their handlers.
        /// </summary>
        public static void Drag(Vector2 screenPoint)
        {
            if (pointerData != null)
            {
                pointerData.position = screenPoint;
            }
        }

        public static void Release()
        {
            GameObject target = pressed;
            pressed = null;
            if (target != null)
            {
                foreach (var handler in target.components.OfType<IPointerUpHandler>().ToList())
                {
                    Catch(() => handler.OnPointerUp(pointerData));
                }
            }
        }

        /// <summary>A click: pointer down and up on the object, then its button's click.</summary>
        public static bool Click(string path)
        {
            if (!Press(path))
            {
                return false;
            }
            GameObject target = pressed;
            Release();
            // The button's onClick runs even when the Button itself is not interactable, where
            // Unity's Button ignores the click. Only CanvasGroups on the path are checked, and no
            // OnPointerClick is sent as Unity's event system would.
            Button button = target.GetComponent<Button>();
            if (button != null)
            {
                Catch(() => button.onClick.Invoke());
            }
            return true;
        }

        public static bool SetSlider(string path, float value)
        {
            Slider slider = Target(path)?.GetComponent<Slider>();
            if (slider != null)
            {
                Catch(() => slider.value = value);
            }
            return slider != null;
        }

        // ---- Typed input ----

        public static void Run(TextReader input, TextWriter output)
        {
            string line;
            while (!quit && (line = input.ReadLine()) != null)
            {
                string[] args = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (args.Length == 0)
                {
                    continue;
                }
                if (args[0] == "quit")
                {
                    return;
                }
                try
                {
                    string answer = Command(args, output);
                    if (answer != null)
                    {
                        output.WriteLine(answer);
                    }
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    output.WriteLine("Wrong arguments for '" + args[0] + "': " + e.Message);
                }
            }
        }

        static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        static string Command(string[] args, TextWriter output)
        {
            bool done = true;
            switch (args[0])
            {
                case "frames":
                    Frames(int.Parse(args[1]));
                    return null;
                case "wait":
                    Wait(Number(args[1]));
                    return null;
                case "key":
                    int frames = args.Length > 2 ? int.Parse(args[2]) : 1;
                    HoldKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1], true), frames);
                    Frames(frames);
                    return null;
                case "click":
                    done = Click(args[1]);
                    break;
                case "press":
                    done = Press(args[1], args.Length > 3 ? new Vector2(Number(args[2]), Number(args[3])) : (Vector2?)null);
                    break;
                case "drag":
                    Drag(new Vector2(Number(args[1]), Number(args[2])));
                    break;
                case "release":
                    Release();
                    break;
                case "slider":
                    done = SetSlider(args[1], Number(args[2]));
                    break;
                case "mouse":
                    MoveMouse(new Vector2(Number(args[1]), Number(args[2])));
                    break;
                case "mousedown":
                    MouseDown();
                    break;
                case "mouseup":
                    MouseUp();
                    break;
                case "tap":
                    Tap(int.Parse(args[1]));
                    break;
                case "show":
                    Show(output, args.Length > 1 ? args[1] : null);
                    return null;
                default:
                    return "Unknown command: " + args[0];
            }
            Frame();
            return done ? null : "No active, interactable " + args[1];
        }

        /// <summary>Prints the active objects (or those under one) and what they show.</summary>
        public static void Show(TextWriter output, string path)
        {
            var roots = path == null ? LoadedObjects().Where(o => o.transform.parent == null) : new[] { Find(path) }.Where(o => o != null);
            foreach (var root in roots)
            {
                Show(output, root, 0);
            }
        }

        static void Show(TextWriter output, GameObject o, int depth)
        {
            var line = new List<string> { new string(' ', depth * 2) + o.name, o.transform.position.ToString() };
            foreach (var c in o.components)
            {
                switch (c)
                {
                    case Text text: line.Add("text \"" + text.text + "\""); break;
                    case CanvasGroup group: line.Add("alpha " + group.alpha.ToString("0.##", CultureInfo.InvariantCulture)); break;
                    case Graphic graphic: line.Add("color " + graphic.color); break;
                    case SpriteRenderer sprite: line.Add("color " + sprite.color); break;
                    case Slider slider: line.Add("value " + slider.value.ToString("0.###", CultureInfo.InvariantCulture)); break;
                    case LineRenderer points: line.Add("line " + string.Join(" ", Enumerable.Range(0, points.numPositions).Select(i => points.GetPosition(i)))); break;
                }
            }
            output.WriteLine(string.Join("  ", line));
            foreach (var child in o.transform.children)
            {
                Show(output, child.gameObject, depth + 1);
            }
        }
    }
}
