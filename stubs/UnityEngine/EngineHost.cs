// A stand-in for the Unity engine (its runtime): not Unity's code. It runs the scripts in Unity's order, prints what a
// player would see or hear, and is the host's handle: register scenes, load one, run frames, hold keys, find scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        private const double FixedStep = 0.02;
        private const double Epsilon = 1e-5;

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double due;
            public long frame;
        }

        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(GameObject target, double due)> doomed = new List<(GameObject, double)>();
        private static readonly List<GameObject> dirty = new List<GameObject>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static readonly Dictionary<string, double> held = new Dictionary<string, double>();
        internal static readonly HashSet<string> down = new HashSet<string>();
        private static readonly HashSet<string> pressed = new HashSet<string>();
        private static double frameTime;
        private static double fixedTime;
        private static long frame;
        private static bool inFixed;
        private static bool building;
        private static string sceneToLoad;
        internal static bool quit;

        /// <summary>
        /// Every frame lasts exactly 1/targetFrameRate seconds, or 1/60 when that is not positive,
        /// so deltaTime never varies; in Unity the frame length is measured and changes from frame
        /// to frame.
        /// </summary>
        private static double FrameLength => 1.0 / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60);
        private static double Now => inFixed ? fixedTime : frameTime;
        internal static float deltaTime => (float)(inFixed ? FixedStep : FrameLength);

        /// <summary>Game time of the current frame, in seconds.</summary>
        public static double Time => frameTime;

        /// <summary>True once a script has called Application.Quit.</summary>
        public static bool QuitRequested => quit;

        public static void Register(string scene, Action build)
        {
            scenes[scene] = build;
        }

        /// <summary>Clears every object, coroutine, key and the clock, then builds the scene at game time 0.</summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Kill(go);
            }
            routines.Clear();
            doomed.Clear();
            dirty.Clear();
            touching.Clear();
            held.Clear();
            pressed.Clear();
            down.Clear();
            frameTime = fixedTime = frame = 0;
            quit = false;
            sceneToLoad = null;
            Application.frameRate = -1;
            LoadNow(scene);
        }

        public static void SetPersistentDataPath(string path)
        {
            Application.dataPath = path;
        }

        /// <summary>Holds a key from the next frame on for the given seconds of game time.</summary>
        public static void Hold(string key, float seconds)
        {
            held[key] = frameTime + seconds;
            pressed.Add(key);
        }

        public static MonoBehaviour Find(Type type)
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T Find<T>() where T : MonoBehaviour
        {
            return (T)Find(typeof(T));
        }

        /// <summary>Keeps an object out of the scene, as a prefab that Instantiate copies.</summary>
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            go.inScene = false;
        }

        /// <summary>Gives each unset reference field of the script a blank placeholder named after the field.</summary>
        public static void Placeholders(MonoBehaviour script)
        {
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                if (field.GetValue(script) != null || !typeof(Object).IsAssignableFrom(type))
                {
                    continue;
                }
                object blank;
                if (type == typeof(AudioClip))
                {
                    blank = new AudioClip { name = field.Name };
                }
                else if (type == typeof(GameObject))
                {
                    blank = new GameObject(field.Name);
                }
                else if (type == typeof(Transform))
                {
                    blank = new GameObject(field.Name).transform;
                }
                else
                {
                    blank = new GameObject(field.Name).AddComponent(type);
                }
                field.SetValue(script, blank);
            }
        }

        public static void Run(double seconds)
        {
            double end = frameTime + seconds;
            while (frameTime + Epsilon < end && !quit)
            {
                Frame();
            }
        }

        /// <summary>One frame: fixed steps (FixedUpdate, physics), Update, coroutines, due Destroys, a requested load.</summary>
        public static void Frame()
        {
            frame++;
            frameTime += FrameLength;
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            foreach (KeyValuePair<string, double> hold in held.ToArray())
            {
                if (frameTime > hold.Value + Epsilon)
                {
                    held.Remove(hold.Key);
                }
            }
            StartPending();
            while (fixedTime + FixedStep <= frameTime + Epsilon)
            {
                fixedTime += FixedStep;
                inFixed = true;
                StartPending();
                Each("FixedUpdate");
                Physics();
                inFixed = false;
            }
            StartPending();
            Each("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.frame && frameTime + Epsilon >= routine.due && !Step(routine))
                {
                    routines.Remove(routine);
                }
            }
            foreach ((GameObject target, double due) in doomed.ToArray())
            {
                if (frameTime + Epsilon >= due)
                {
                    doomed.Remove((target, due));
                    if (!target.destroyed)
                    {
                        Kill(target);
                        Print(target.name + " destroyed");
                    }
                }
            }
            Flush();
            if (sceneToLoad != null)
            {
                string scene = sceneToLoad;
                sceneToLoad = null;
                LoadNow(scene);
            }
        }

        internal static void Add(GameObject go)
        {
            objects.Add(go);
            go.inScene = true;
        }

        internal static void RequestLoad(string scene)
        {
            if (scenes.ContainsKey(scene))
            {
                sceneToLoad = scene;
            }
            else
            {
                Print("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
            }
        }

        internal static void Print(string line)
        {
            Console.WriteLine("[" + frameTime.ToString("0.00", CultureInfo.InvariantCulture) + "] " + line);
        }

        internal static float Clamp01(float value)
        {
            return value < 0f ? 0f : value > 1f ? 1f : value;
        }

        internal static string Number(float value)
        {
            return value == 0f ? "0" : value.ToString("0.###", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Notes a visible value. Changes print at the end of the frame, against what was printed last, so a value set
        /// and set back within one frame prints nothing. An object's state after its Awake is where it starts.
        /// </summary>
        internal static void Show(GameObject go, string what, string old, string value)
        {
            if (go is null)
            {
                return;
            }
            if (building || !go.inScene)
            {
                go.shown[what] = value;
                return;
            }
            go.shown.TryAdd(what, old);
            if (go.pending.Count == 0)
            {
                dirty.Add(go);
            }
            go.pending[what] = value;
        }

        internal static void Destroy(Object obj, float delay)
        {
            // Destroying a component here destroys its whole GameObject, because the component is
            // mapped to its object; Unity removes just that component.
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            doomed.Add((go, Now + delay));
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            bool wasBuilding = building;
            building = true;
            GameObject copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [original] = copy };
            List<Component> parts = original.components;
            map[parts[0]] = copy.transform;
            for (int i = 1; i < parts.Count; i++)
            {
                map[parts[i]] = copy.AddComponent(parts[i].GetType());
            }
            foreach (Component part in parts)
            {
                for (Type type = part.GetType(); type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    // Every instance field is copied, private ones included, and any reference to
                    // the original or to one of its components is redirected to the copy; Unity's
                    // Instantiate copies only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(part);
                        field.SetValue(map[part], value != null && map.TryGetValue(value, out object own) ? own : value);
                    }
                }
            }
            copy.transform.position = position;
            foreach (MonoBehaviour script in copy.components.OfType<MonoBehaviour>())
            {
                Wake(script);
            }
            building = wasBuilding;
            Print(copy.name + " created at " + position);
            return copy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs a coroutine to its next yield; WaitForSeconds resumes at the first frame at or after its time, any
        // other yield the next frame. An exception is printed and ends the coroutine.
        private static bool Step(Routine routine)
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
                PrintException(e);
                return false;
            }
            routine.due = Now + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.frame = frame;
            return true;
        }

        private static void LoadNow(string scene)
        {
            Action build = scenes[scene];
            foreach (GameObject go in objects.Where(go => !go.keep).ToArray())
            {
                Kill(go);
            }
            touching.Clear();
            Print("scene " + scene + " loaded");
            int before = objects.Count;
            building = true;
            build();
            foreach (MonoBehaviour script in Scripts(objects.Skip(before)))
            {
                Wake(script);
            }
            building = false;
        }

        private static void Kill(GameObject go)
        {
            // Destroying only sets flags and takes the object out of the scene; no OnDestroy or
            // OnDisable is called, as Unity would call them.
            go.destroyed = true;
            foreach (Component part in go.components)
            {
                part.destroyed = true;
            }
            objects.Remove(go);
        }

        private static IEnumerable<MonoBehaviour> Scripts(IEnumerable<GameObject> gameObjects)
        {
            return gameObjects.Where(go => go.activeSelf && !go.destroyed).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
        }

        private static void Wake(MonoBehaviour script)
        {
            if (script.gameObject.activeSelf && !script.awoken)
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
        }

        private static void StartPending()
        {
            foreach (MonoBehaviour script in Scripts(objects))
            {
                Wake(script);
                if (!script.started && script.gameObject.activeSelf)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
        }

        private static void Each(string method)
        {
            foreach (MonoBehaviour script in Scripts(objects))
            {
                if (script.gameObject.activeSelf)
                {
                    Call(script, method, null);
                }
            }
        }

        // Moves each body by its velocity, then sends OnTriggerEnter2D to both sides of each pair of boxes that has
        // started to overlap, one of them on a body.
        private static void Physics()
        {
            GameObject[] active = objects.Where(go => go.activeSelf).ToArray();
            foreach (GameObject go in active)
            {
                foreach (Rigidbody2D body in go.components.OfType<Rigidbody2D>())
                {
                    // Bodies move only by their velocity, with no gravity, mass or collision
                    // response, as Unity's dynamic bodies have.
                    go.transform.Move(new Vector2(body.velocity.x * (float)FixedStep, body.velocity.y * (float)FixedStep));
                }
            }
            BoxCollider2D[] boxes = active.SelectMany(go => go.components.OfType<BoxCollider2D>()).ToArray();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            List<(BoxCollider2D, BoxCollider2D)> entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
            {
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i];
                    BoxCollider2D b = boxes[j];
                    // Any overlap of two boxes counts if either object has a body, since there is
                    // no isTrigger flag, and parting sends nothing; Unity sends OnTriggerEnter2D
                    // only when one collider is a trigger, and OnTriggerExit2D when they separate.
                    if ((HasBody(a) || HasBody(b)) && Overlap(a, b))
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            entered.Add((a, b));
                        }
                    }
                }
            }
            touching = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
            {
                Trigger(a.gameObject, b);
                Trigger(b.gameObject, a);
            }
        }

        private static bool HasBody(BoxCollider2D box)
        {
            return box.gameObject.components.OfType<Rigidbody2D>().Any();
        }

        private static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 p = a.transform.position;
            Vector3 q = b.transform.position;
            // Boxes are axis-aligned rectangles centred on the transform position with their
            // unscaled size, so localScale, collider offset and rotation play no part, unlike in
            // Unity.
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        private static void Trigger(GameObject go, Collider2D other)
        {
            foreach (MonoBehaviour script in Scripts(new[] { go }))
            {
                Call(script, "OnTriggerEnter2D", other);
            }
        }

        private static void Call(MonoBehaviour script, string name, object argument)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = method;
            }
            try
            {
                method?.Invoke(script, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                PrintException(e.InnerException);
            }
        }

        // As Unity's console does: the exception's type and message on one line; the call ends, the frame goes on.
        private static void PrintException(Exception e)
        {
            Print(e.GetType().Name + ": " + e.Message);
        }

        private static void Flush()
        {
            foreach (GameObject go in dirty)
            {
                foreach (KeyValuePair<string, string> change in go.pending)
                {
                    if (!go.destroyed && go.shown[change.Key] != change.Value)
                    {
                        go.shown[change.Key] = change.Value;
                        Print(go.name + " " + change.Key + change.Value);
                    }
                }
                go.pending.Clear();
            }
            dirty.Clear();
        }
    }
}
