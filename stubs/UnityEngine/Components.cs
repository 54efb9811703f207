// Stand-in of the engine (not the engine): physics bodies and colliders, animation, sound, sprites,
// camera, input, time and the small static services that src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Force, Impulse }

    /// <summary>Mass 1; forces act as impulses.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public float gravityScale = 1;
        internal float angularVelocity;

        public Vector2 linearVelocity { get; set; }
        public float linearVelocityY { get => linearVelocity.y; set => linearVelocity = new Vector2(linearVelocity.x, value); }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => linearVelocity += force;
        public void AddForceY(float force, ForceMode2D mode = ForceMode2D.Force) => linearVelocityY += force;
        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) => angularVelocity += torque;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 Size(Vector3 scale);

        /// <summary>World axis-aligned bounds, scaled by the absolute world scale.</summary>
        public Bounds bounds
        {
            get
            {
                var scale = transform.LossyScale;
                var abs = new Vector3(MathF.Abs(scale.x), MathF.Abs(scale.y), 0);
                return new Bounds(transform.TransformPoint(offset), Size(abs));
            }
        }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size(Vector3 scale) => new Vector2(size.x * scale.x, size.y * scale.y);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Size(Vector3 scale)
        {
            float d = 2 * radius * MathF.Max(scale.x, scale.y);
            return new Vector2(d, d);
        }
    }

    /// <summary>Stands in as a box of the given size.</summary>
    public class PolygonCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size(Vector3 scale) => new Vector2(size.x * scale.x, size.y * scale.y);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    [Serializable]
    public class AnimatorState
    {
        public string name;
        public AnimationClip clip;
        public bool loop;
        public List<AnimationEvent> events = new List<AnimationEvent>();
    }

    [Serializable]
    public class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state) { this.state = state; }

        public bool IsName(string name) => state == name;
    }

    /// <summary>
    /// Named states, each with a clip, looping or not, and events. A state that does not loop
    /// returns, when it ends, to the first state. Events call the method on the object's scripts.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField] List<AnimatorState> states = new List<AnimatorState>();
        AnimatorState current;
        float stateTime;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>Host side: what the engine reads from the animator controller.</summary>
        public void AddState(string name, AnimationClip clip, bool loop, params (float time, string method)[] events)
        {
            var state = new AnimatorState { name = name, clip = clip, loop = loop };
            foreach (var (time, method) in events) state.events.Add(new AnimationEvent { time = time, functionName = method });
            state.events.Sort((a, b) => a.time.CompareTo(b.time));
            states.Add(state);
        }

        AnimatorState Current => current ?? (states.Count > 0 ? states[0] : null);

        public void Play(string stateName) => Play(stateName, -1, 0f);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            var state = states.Find(s => s.name == stateName);
            if (state == null) return;
            current = state;
            stateTime = normalizedTime * (state.clip == null ? 0 : state.clip.length);
        }

        public void SetBool(string name, bool value) => bools[name] = value;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Current?.name);

        internal void Advance(float dt)
        {
            var state = Current;
            if (state == null) return;
            float length = state.clip == null ? 0 : state.clip.length;
            float from = stateTime, to = stateTime + dt;
            if (!state.loop && to >= length)
            {
                if (Fire(state, from, length, true)) { current = states[0]; stateTime = 0; }
                return;
            }
            if (state.loop && length > 0)
            {
                while (to >= length)
                {
                    if (!Fire(state, from, length, false)) return;
                    to -= length;
                    from = 0;
                }
            }
            if (Fire(state, from, to, false)) stateTime = to;
        }

        /// <summary>Fires the events in [from, to), or [from, to] at the end; false when an event changed the state.</summary>
        bool Fire(AnimatorState state, float from, float to, bool inclusive)
        {
            foreach (var e in state.events)
            {
                if (e.time < from || e.time > to || (!inclusive && e.time == to)) continue;
                Engine.SendAll(gameObject, e.functionName);
                if (Current != state) return false;
            }
            return true;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public float volume = 1;

        /// <summary>Host side: every clip played, for the start to show.</summary>
        public readonly List<AudioClip> clipsPlayed = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => clipsPlayed.Add(clip);
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public int sortingOrder;
    }

    /// <summary>Maps screen to world one to one.</summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in Engine.Live())
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.CompareTag("MainCamera")) return camera;
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public enum KeyCode
    {
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    /// <summary>Each press is true for the one frame of the press.</summary>
    public static class Input
    {
        public static Vector3 mousePosition => Engine.pointer;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>Ends the program: the start stops at the end of the frame.</summary>
        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "Coins", 6 }, { "Coins2", 7 }, { "Coins3", 8 }
        };

        public static int NameToLayer(string layerName) => layers.TryGetValue(layerName, out int layer) ? layer : -1;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine
    {
        internal Coroutine() { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }
}
