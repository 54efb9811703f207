// Stand-in of the engine (not the engine): the frame loop, scene loading, messages, coroutines,
// instantiation, physics and pointer events, with the small driver that example/ and tests/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        const int KeptOnLoad = -1;
        const float Gravity = -9.81f;

        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Routine> invokes = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> overlaps = new HashSet<(Collider2D, Collider2D)>();
        static GameObject hover;
        static long serials;
        static int sceneHandles;
        static int frame;
        static bool clickPending;
        static readonly HashSet<KeyCode> keysPending = new HashSet<KeyCode>();

        internal static Scene activeScene;
        internal static int? pendingLoad;
        internal static bool building;
        internal static double time;
        internal static Vector3 pointer;
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double wakeAt;
            public int frame;
            public bool done;
        }

        // ---- driver ----

        public static void Register(int buildIndex, Action build) => builders[buildIndex] = build;

        /// <summary>Destroys every object of an earlier start, then loads the scene at once.</summary>
        public static void Start(int buildIndex)
        {
            // Physics runs once per call with this frame's variable step; Unity steps 2D physics
            // at a fixed timestep, between FixedUpdate calls. Only dynamic bodies move here, and
            // they are only pushed straight up out of static solid colliders. They are not
            // resolved against each other.
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            destroyQueue.Clear();
            routines.Clear();
            invokes.Clear();
            overlaps.Clear();
            hover = null;
            frame = 0;
            time = 0;
            Time.deltaTime = 0;
            clickPending = mouseDown = false;
            keysPending.Clear();
            keysDown.Clear();
            Cursor.visible = true;
            QuitRequested = false;
            Load(buildIndex);
        }

        /// <summary>Makes a new object a prefab asset: no messages, no scene, no physics, no Find.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.asset = true;
            go.sceneHandle = 0;
        }

        /// <summary>The screen point; the camera maps it one to one to the world.</summary>
        public static void SetPointer(Vector2 position) => pointer = position;

        /// <summary>Presses the left button for the next frame.</summary>
        public static void Click() => clickPending = true;

        /// <summary>Presses a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => keysPending.Add(key);

        /// <summary>Every object of the scenes, inactive ones included; no prefab assets.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(go => !go.destroyed && !go.IsAsset).ToArray();

        public static void Frame(float deltaTime)
        {
            if (pendingLoad != null) Load(pendingLoad.Value);
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            mouseDown = clickPending;
            clickPending = false;
            keysDown.Clear();
            keysDown.UnionWith(keysPending);
            keysPending.Clear();

            foreach (var mb in Behaviours())
                if (!mb.started && mb.awoken && Runs(mb)) { mb.started = true; Send(mb, "Start"); }
            Physics(deltaTime);
            MouseEvents();
            foreach (var mb in Behaviours())
                if (mb.started && Runs(mb)) Send(mb, "Update");
            RunRoutines(routines);
            RunRoutines(invokes);
            foreach (var go in Live().ToArray())
                foreach (var animator in go.components.OfType<Animator>().ToArray())
                    if (Runs(animator)) animator.Advance(deltaTime);
            FlushDestroy();
            mouseDown = false;
            keysDown.Clear();
        }

        // ---- objects ----

        internal static IEnumerable<GameObject> Live()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && !go.IsAsset && go.activeInHierarchy) yield return go;
        }

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();

        static bool Runs(Behaviour b) =>
            !b.destroyed && b.enabled && !b.gameObject.doomed && !b.gameObject.IsAsset && b.gameObject.activeInHierarchy;

        internal static Component CreateComponent(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            c.serial = ++serials;
            go.components.Add(c);
            return c;
        }

        internal static void Awake(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            // Only Awake is sent. Unity follows it with OnEnable for an enabled behaviour, which
            // this stub never sends.
            if (c is MonoBehaviour mb) Send(mb, "Awake");
        }

        static void AwakeTree(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray()) Awake(c);
            foreach (var child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void Activated(GameObject go)
        {
            if (!building && !go.IsAsset) AwakeTree(go);
        }

        internal static void Deactivated(GameObject go)
        {
            // No OnDisable is sent to the scripts, unlike in Unity.
            foreach (var r in routines)
                if (r.owner.gameObject == go || r.owner.transform.IsChildOf(go.transform)) r.done = true;
        }

        static bool IsChildOf(this Transform t, Transform ancestor)
        {
            for (var p = t.parent; p != null; p = p.parent) if (p == ancestor) return true;
            return false;
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.Root.sceneHandle = KeptOnLoad;
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go) Doom(go);
            destroyQueue.Add(obj);
        }

        static void Doom(GameObject go)
        {
            go.doomed = true;
            foreach (var child in go.transform.children) Doom(child.gameObject);
        }

        static void FlushDestroy()
        {
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var obj in queue)
            {
                if (obj.destroyed) continue;
                if (obj is GameObject go) DestroyNow(go);
                else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
        }

        static void DestroyNow(GameObject go)
        {
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            go.transform.SetParentRaw(null);
            // No OnDestroy or OnDisable is sent here, unlike in Unity.
            foreach (var c in go.components) c.destroyed = true;
            go.destroyed = true;
            objects.Remove(go);
        }

        static void Load(int buildIndex)
        {
            pendingLoad = null;
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.asset && go.sceneHandle != KeptOnLoad) DestroyNow(go);
            activeScene = new Scene { handle = ++sceneHandles, buildIndex = buildIndex };
            building = true;
            try { builders[buildIndex](); }
            finally { building = false; }
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && !go.asset && go.sceneHandle == activeScene.handle) AwakeTree(go);
            FlushDestroy();
        }

        // ---- instantiation ----

        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(source, map);
            foreach (var pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParentRaw(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (!building && !copy.IsAsset) AwakeTree(copy);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var c in source.components)
                if (!(c is Transform)) map[c] = CreateComponent(copy, c.GetType());
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentRaw(copy.transform);
            return copy;
        }

        static readonly object Skip = new object();

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        /// <summary>Copies the serialized fields; references into the copied tree point at the copies.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f)) continue;
                    var value = CopyValue(f.GetValue(from), map);
                    if (value != Skip) f.SetValue(to, value);
                }
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case string _: return value;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
            }
            var type = value.GetType();
            if (type.IsValueType) return value;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return Skip;
        }

        // ---- messages ----

        static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            return messages[(type, name)] = found;
        }

        /// <summary>Calls the method found by name on the class or else its nearest base class.</summary>
        internal static void Send(MonoBehaviour mb, string name, object argument = null)
        {
            var method = FindMessage(mb.GetType(), name);
            if (method == null) return;
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                // Logged, and the frame goes on, as in the engine.
                Console.Error.WriteLine(e.InnerException);
            }
        }

        internal static void SendAll(GameObject go, string name, object argument = null)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray()) Send(mb, name, argument);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var r in routines) if (r.owner == owner) r.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float seconds) =>
            invokes.Add(new Routine { owner = owner, method = method, wakeAt = time + seconds, frame = frame });

        static void Step(Routine r)
        {
            r.frame = frame;
            try
            {
                if (!r.body.MoveNext()) { r.done = true; return; }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                r.done = true;
                return;
            }
            // Any other yielded value resumes on the next frame, a yielded Coroutine included.
            // Unity instead waits for a yielded coroutine to finish.
            r.wakeAt = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
        }

        static void RunRoutines(List<Routine> list)
        {
            foreach (var r in list.ToArray())
            {
                if (r.done || r.frame >= frame || time < r.wakeAt - 1e-6) continue;
                if (r.owner.destroyed || (r.body != null && !r.owner.gameObject.activeInHierarchy)) { r.done = true; continue; }
                if (r.body != null) Step(r);
                else { r.done = true; Send(r.owner, r.method); }
            }
            list.RemoveAll(r => r.done || r.owner.destroyed);
        }

        // ---- physics and pointer ----

        static bool Live(Collider2D c) =>
            !c.destroyed && c.enabled && !c.gameObject.destroyed && !c.gameObject.IsAsset && c.gameObject.activeInHierarchy;

        static bool Overlap(Bounds a, Bounds b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y;

        static void Physics(float dt)
        {
            var colliders = Live().SelectMany(go => go.components.OfType<Collider2D>()).Where(Live).ToArray();
            var bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            var ground = colliders.Where(c => !c.isTrigger && bodyOf[c] == null).ToArray();
            foreach (var go in Live().ToArray())
            {
                var body = go.GetComponent<Rigidbody2D>();
                if (body == null || body.bodyType != RigidbodyType2D.Dynamic) continue;
                body.linearVelocityY += Gravity * body.gravityScale * dt;
                if (body.linearVelocity.sqrMagnitude > 0) go.transform.position += (Vector3)(body.linearVelocity * dt);
                if (body.angularVelocity != 0) go.transform.rotation = Quaternion.Euler(0, 0, go.transform.eulerAngles.z + body.angularVelocity * dt);
                foreach (var solid in colliders.Where(c => !c.isTrigger && bodyOf[c] == body))
                    foreach (var under in ground)
                    {
                        var a = solid.bounds;
                        var b = under.bounds;
                        if (!Overlap(a, b) || body.linearVelocity.y > 0) continue;
                        go.transform.position += new Vector3(0, b.max.y - a.min.y, 0);
                        body.linearVelocity = Vector2.zero;
                        body.angularVelocity = 0;
                    }
            }

            var now = new HashSet<(Collider2D, Collider2D)>();
            var bounds = colliders.ToDictionary(c => c, c => c.bounds);
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    var bodyA = bodyOf[a];
                    var bodyB = bodyOf[b];
                    if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
                    if (Overlap(bounds[a], bounds[b])) now.Add((a, b));
                }
            var before = overlaps;
            overlaps = now;
            foreach (var (a, b) in before)
            {
                if (now.Contains((a, b))) continue;
                if (Live(a)) Trigger(a, b, "OnTriggerExit2D");
                if (Live(b)) Trigger(b, a, "OnTriggerExit2D");
            }
            // Only enter and exit are sent. Unity also sends OnTriggerStay2D on every step while
            // the pair overlaps.
            foreach (var (a, b) in now)
            {
                if (before.Contains((a, b))) continue;
                Trigger(a, b, "OnTriggerEnter2D");
                Trigger(b, a, "OnTriggerEnter2D");
            }
        }

        /// <summary>To the scripts of the collider's object and of its body's object.</summary>
        static void Trigger(Collider2D self, Collider2D other, string message)
        {
            SendAll(self.gameObject, message, other);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) SendAll(body.gameObject, message, other);
        }

        static void MouseEvents()
        {
            Collider2D top = null;
            foreach (var go in Live())
            {
                if (go.layer == 2) continue;
                foreach (var c in go.components.OfType<Collider2D>())
                {
                    // The collider created last wins among those under the pointer. Unity picks by
                    // a raycast from the camera.
                    if (!Live(c) || (top != null && c.serial < top.serial)) continue;
                    var b = c.bounds;
                    if (pointer.x >= b.min.x && pointer.x <= b.max.x && pointer.y >= b.min.y && pointer.y <= b.max.y) top = c;
                }
            }
            var body = top?.attachedRigidbody;
            var target = top == null ? null : body != null ? body.gameObject : top.gameObject;
            if (target != hover)
            {
                if (hover != null) SendAll(hover, "OnMouseExit");
                hover = target;
                if (target != null) SendAll(target, "OnMouseEnter");
            }
            // Only enter, exit and down are sent. Unity also sends OnMouseOver, OnMouseDrag,
            // OnMouseUp and OnMouseUpAsButton.
            if (mouseDown && hover != null) SendAll(hover, "OnMouseDown");
        }
    }
}
