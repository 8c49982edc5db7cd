// Stand-in for the Unity engine's player loop (the host): builds nothing itself; the caller (a test or the example)
// creates the scene, and this runs its frames, Invoke calls, coroutines and tweens, and delivers engine messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static bool loading = true;
        internal static double now;

        class Invocation { public MonoBehaviour target; public string method; public double due; public long seq; }
        static readonly List<Invocation> invokes = new List<Invocation>();
        static long seq;
        static readonly List<Coroutine> routines = new List<Coroutine>();

        /// <summary>A new session, as after a restart: the scene, time, input and pending calls are gone, tweens are killed,
        /// the ad and billing stand-ins are back to their start, and PlayerPrefs is read again from its file.</summary>
        public static void Reset()
        {
            foreach (GameObject go in all.Where(g => g.transform.parent == null).ToList()) Object.Destroy(go);
            all.Clear();
            invokes.Clear();
            routines.Clear();
            loading = true;
            now = 0;
            Time.deltaTime = 0;
            Time.frameCount = 0;
            Input.Clear();
            Resources.Clear();
            PlayerPrefs.Reload();
            DG.Tweening.DOTween.HostReset();
            AppodealAds.Unity.Api.Appodeal.HostReset();
            UnityEngine.Purchasing.Billing.HostReset();
        }

        /// <summary>Registers an asset GameObject that Resources.Load(path) returns; it is not in the scene and never updated.</summary>
        public static GameObject Prefab(string path)
        {
            var go = new GameObject(path) { asset = true };
            Resources.Register(path, go);
            return go;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            all.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.live);

        /// <summary>One frame: waiting objects wake (Awake, OnEnable), time advances, then Start once, FixedUpdate, Update,
        /// due Invoke calls, coroutines and tweens.</summary>
        public static void RunFrame(float dt = 0.02f)
        {
            if (loading)
            {
                loading = false;
                foreach (GameObject go in all.ToList()) GameObject.Refresh(go);
            }
            now += dt;
            Time.deltaTime = dt;
            Time.frameCount++;
            foreach (MonoBehaviour b in Live().Where(b => !b.started).ToList())
            {
                b.started = true;
                b.Message("Start");
            }
            foreach (MonoBehaviour b in Live()) b.Message("FixedUpdate");
            foreach (MonoBehaviour b in Live()) b.Message("Update");
            long last = seq;
            Invocation next;
            while ((next = invokes.Where(i => i.seq <= last && i.due <= now + 1e-6).OrderBy(i => i.due).ThenBy(i => i.seq).FirstOrDefault()) != null)
            {
                invokes.Remove(next);
                next.target.Message(next.method);
            }
            foreach (Coroutine c in routines.ToList()) Step(c, false);
            DG.Tweening.DOTween.HostUpdate(dt);
            Input.EndFrame();
        }

        public static void RunSeconds(float seconds, float dt = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / dt); i > 0; i--) RunFrame(dt);
        }

        /// <summary>Delivers an engine message (such as OnTriggerEnter or OnBecameInvisible) to the object's scripts.</summary>
        public static void Send(GameObject go, string message, object arg = null)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) b.Message(message, arg);
        }

        public static void SetKey(KeyCode key, bool held) => Input.Set(key, held);
        public static void SetMouse(Vector3 position) => Input.mousePosition = position;
        public static void SetMouseButton(int button, bool held) => Input.buttons[button] = held;
        public static void SetTouches(params Touch[] touches) => Input.touches = touches;

        internal static void Schedule(MonoBehaviour target, string method, float delay) =>
            invokes.Add(new Invocation { target = target, method = method, due = now + delay, seq = ++seq });
        internal static void Cancel(Behaviour target) => invokes.RemoveAll(i => i.target == (object)target);

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c, true);
            return c;
        }

        internal static void Forget(Behaviour b)
        {
            Cancel(b);
            routines.RemoveAll(c => c.owner == (object)b);
        }

        /// <summary>Runs a coroutine to its next yield; yield null waits a frame, WaitForSeconds its time, an IEnumerator its end.
        /// A coroutine stops with its object's activity.</summary>
        static void Step(Coroutine c, bool first)
        {
            if (!c.owner.gameObject.activeInHierarchy)
            {
                routines.Remove(c);
                return;
            }
            if (!first && (Time.frameCount < c.frame || now + 1e-6 < c.until)) return;
            while (c.stack.Count > 0)
            {
                IEnumerator e = c.stack.Peek();
                if (!e.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                if (e.Current is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                c.until = e.Current is WaitForSeconds w ? now + w.seconds : 0;
                c.frame = Time.frameCount + 1;
                return;
            }
            routines.Remove(c);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double until;
        internal int frame;
    }
}
