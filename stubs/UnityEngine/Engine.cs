// Stand-in for the Unity engine's player loop, messages, time, input, screen, log and random
// numbers. EngineHost is the host's side: it steps frames, clears the scene and works the mouse.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // One frame: Start before the first Update, Update, due Invokes and coroutines, then the
        // 2D trigger overlaps.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Scene.time += deltaTime;
            List<MonoBehaviour> live = Scene.Behaviours();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Scene.Send(b, "Start");
            }
            foreach (MonoBehaviour b in live)
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy)
                    Scene.Send(b, "Update");
            foreach (Scene.Pending p in Scene.invokes.Where(p => p.due <= Scene.time).ToList())
            {
                Scene.invokes.Remove(p);
                if (!p.owner.destroyed)
                    Scene.Send(p.owner, p.method);
            }
            foreach (Scene.Routine r in Scene.routines.Where(r => r.due <= Scene.time).ToList())
            {
                Scene.routines.Remove(r);
                if (!r.owner.destroyed)
                    Scene.Resume(r);
            }
            // Trigger overlaps are checked once a frame, after Update; Unity runs 2D physics and
            // its trigger messages in fixed steps before Update.
            Physics2D.UpdateTriggers();
            Input.buttonDown = Input.buttonUp = false;
        }

        public static void ClearScene()
        {
            foreach (GameObject go in Scene.objects.Where(go => go.transform.parent == null).ToList())
                go.DestroyTree();
            Scene.invokes.Clear();
            Scene.routines.Clear();
            Physics2D.touching.Clear();
            Scene.time = 0;
            Input.buttonDown = Input.buttonUp = false;
        }

        public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;

        public static void PressMouse() => Input.buttonDown = true;

        public static void ReleaseMouse() => Input.buttonUp = true;

        // A pointer click on a UI object reaches each of its click handlers.
        public static void Click(GameObject target)
        {
            foreach (var handler in target.components.OfType<EventSystems.IPointerClickHandler>().ToList())
                handler.OnPointerClick(new EventSystems.PointerEventData());
        }
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static float time;
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        internal record Pending(MonoBehaviour owner, string method, float due);

        internal class Routine
        {
            public readonly MonoBehaviour owner;
            public readonly IEnumerator body;
            public float due;
            public Routine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; this.body = body; }
        }

        internal static List<MonoBehaviour> Behaviours() =>
            objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();

        internal static void Resume(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            r.due = time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken || !(c is MonoBehaviour))
                return;
            c.awoken = true;
            Send(c, "Awake");
        }

        internal static void AwakenTree(GameObject root)
        {
            foreach (GameObject go in root.Tree())
                if (go.inScene && go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        Awaken(c);
        }

        // Messages are found by name at any access level, the most derived declaration first.
        internal static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from a message is rethrown out of Step and ends the frame in this
                // stub; Unity logs it and goes on with the other scripts.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static bool buttonDown, buttonUp;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is tracked; other buttons always give false in this stub, while Unity
        /// reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && buttonUp;
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is a settable fixed 1280 by 720 in this stub; Unity's Screen.width and
        /// height are read-only and report the actual display.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
