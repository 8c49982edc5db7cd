// Stand-in for the Unity engine (UnityEngine): camera, box colliders with ray and sphere casts against them, audio,
// particles and animator as plain state holders, and the script attributes. No rendering, no sound output, no physics
// simulation: a plain stand-in, not a rebuild of the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => Host.all.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
            .SelectMany(g => g.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>The world axis-aligned box around the turned and scaled collider.</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(size, transform.lossyScale) * 0.5f;
                Vector3 a = transform.right * s.x, b = transform.up * s.y, c = transform.forward * s.z;
                var e = new Vector3(Math.Abs(a.x) + Math.Abs(b.x) + Math.Abs(c.x), Math.Abs(a.y) + Math.Abs(b.y) + Math.Abs(c.y),
                    Math.Abs(a.z) + Math.Abs(b.z) + Math.Abs(c.z));
                return new Bounds(transform.position + transform.rotation * Vector3.Scale(center, transform.lossyScale), e * 2f);
            }
        }
    }

    /// <summary>Queries against the enabled colliders of active objects; a collider the cast starts inside is not hit.</summary>
    public static class Physics
    {
        static List<RaycastHit> Cast(Vector3 origin, Vector3 direction, float radius, float maxDistance)
        {
            Vector3 d = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Host.all.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled))
            {
                Bounds b = c.bounds;
                Vector3 min = b.min - Vector3.one * radius, max = b.max + Vector3.one * radius;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z;
                    float v = i == 0 ? d.x : i == 1 ? d.y : d.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                    if (Math.Abs(v) < 1e-8f)
                    {
                        miss = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter > exit || enter < 0 || enter > maxDistance) continue;
                hits.Add(new RaycastHit { point = origin + d * enter, distance = enter, collider = c });
            }
            return hits.OrderBy(h => h.distance).ToList();
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity) => Cast(ray.origin, ray.direction, 0, maxDistance).ToArray();
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity) => Cast(origin, direction, 0, maxDistance).ToArray();
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity) =>
            First(Cast(origin, direction, radius, maxDistance), out hit);

        static bool First(List<RaycastHit> hits, out RaycastHit hit)
        {
            hit = hits.FirstOrDefault();
            return hits.Count > 0;
        }
    }

    /// <summary>Playback state only: what plays, from when, paused or not; a clip with a length stops at its end.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f, spatialBlend;
        public bool loop;
        bool playing, paused;
        double startedAt;
        float position;

        public bool isPlaying => playing && !paused && Host.now + 1e-6 >= startedAt
            && (loop || clip == null || clip.length <= 0f || Host.now - startedAt < clip.length);

        public void Play() => PlayDelayed(0f);
        /// <summary>Starts after the delay; a paused source goes on from where it was.</summary>
        public void PlayDelayed(float delay)
        {
            startedAt = Host.now + delay - (paused ? position : 0f);
            playing = true;
            paused = false;
        }
        /// <summary>Plays the clip over whatever plays; isPlaying tells of the source's own clip only.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => lastOneShot = clip;
        public AudioClip lastOneShot { get; private set; }
        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            position = (float)(Host.now - startedAt);
        }
        public void Stop() => playing = paused = false;
    }

    /// <summary>Plays on awake, as the engine's default is.</summary>
    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => state == name;
    }

    /// <summary>Keeps the state last played; no animation is computed.</summary>
    public class Animator : Behaviour
    {
        string state = string.Empty;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
