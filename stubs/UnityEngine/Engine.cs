// Stand-in for the Unity engine: the host's part. It holds the scene, sends the messages (Awake, OnEnable, Start,
// Update, OnDisable, OnDestroy, OnApplicationQuit), runs coroutines and destroys, and plays the scene frame by frame as the
// Unity player would. Its public members are what the player does from outside: start play, run frames, hold
// input, drag, and unload the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static bool playing;
        internal static int frame;
        internal static double time;
        internal static float deltaTime;
        internal static Touch[] touches = new Touch[0];
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Placements that the ad service has a video ready for.</summary>
        public static readonly HashSet<string> readyAdPlacements = new HashSet<string>();
        /// <summary>How the next ad view ends.</summary>
        public static ShowResult adResult = ShowResult.Finished;

        /// <summary>Leaves edit mode: every behaviour on an active object gets Awake, then OnEnable, in the order made.</summary>
        public static void StartPlay()
        {
            playing = true;
            // Awake and OnEnable go out in the order the behaviours were added. Unity promises no
            // such order between objects.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.gameObject.activeInHierarchy) Activate(b);
        }

        /// <summary>One frame: time moves on, then Start, Update, coroutines and pending destroys.</summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            // No cap is put on the step, unlike Unity, which clamps deltaTime to
            // Time.maximumDeltaTime. A long step passes whole into deltaTime and time.
            deltaTime = seconds * Time.timeScale;
            time += deltaTime;
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started || !Running(b)) continue;
                b.started = true;
                Send(b, "Start", null);
            }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Running(b)) Send(b, "Update", null);
            foreach (MonoBehaviour b in behaviours.ToArray())
                foreach (Coroutine c in b.coroutines.ToArray())
                    if (c.Due)
                    {
                        c.Step();
                        if (c.done) b.coroutines.Remove(c);
                    }
            foreach (Object o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            keysUp.Clear();
        }

        public static void RunFrames(int count, float seconds)
        {
            for (int i = 0; i < count; i++) RunFrame(seconds);
        }

        /// <summary>Fingers held on the screen from the next frame on, until set again.</summary>
        public static void SetTouches(params Vector2[] positions) => touches = Array.ConvertAll(positions, p => new Touch { position = p });

        /// <summary>A key released during the next frame.</summary>
        public static void ReleaseKey(KeyCode key) => keysUp.Add(key);

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>
        /// A drag over target, sent to its handlers as the event system does: begin, one drag a move, end,
        /// with a frame of frameTime seconds after each but the end.
        /// </summary>
        public static void Drag(GameObject target, float frameTime, Vector2 start, params Vector2[] moves)
        {
            // Only the three drag messages are sent. Unlike Unity's event system, there is no
            // pointer-down, pointer-up or click, and the drag begins at once, with no drag
            // threshold to pass first.
            PointerEventData data = new PointerEventData { position = start };
            foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(target)) h.OnBeginDrag(data);
            foreach (Vector2 move in moves)
            {
                RunFrame(frameTime);
                data.delta = move - data.position;
                data.position = move;
                foreach (IDragHandler h in Handlers<IDragHandler>(target)) h.OnDrag(data);
            }
            RunFrame(frameTime);
            foreach (IEndDragHandler h in Handlers<IEndDragHandler>(target)) h.OnEndDrag(data);
        }

        static List<T> Handlers<T>(GameObject target)
        {
            List<T> found = new List<T>();
            foreach (Component c in target.components)
                if (c is T h && (!(c is Behaviour b) || b.enabled)) found.Add(h);
            return found;
        }

        /// <summary>Destroys everything in the scene and goes back to edit mode, with time at 0.</summary>
        public static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            pendingDestroy.Clear();
            playing = false;
            frame = 0;
            time = 0;
            deltaTime = 0;
            Time.timeScale = 1f;
            touches = new Touch[0];
            keysUp.Clear();
            readyAdPlacements.Clear();
            adResult = ShowResult.Finished;
            Social.Clear();
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) Send(b, "OnApplicationQuit", null);
            PlayerPrefs.Save();
            playing = false;
        }

        static bool Running(MonoBehaviour b) => b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy;

        static void Activate(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            if (b.enabled && !b.enableSent && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.enableSent = true;
                Send(b, "OnEnable", null);
            }
        }

        static void Deactivate(MonoBehaviour b)
        {
            if (!b.enableSent) return;
            b.enableSent = false;
            Send(b, "OnDisable", null);
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (!(behaviour is MonoBehaviour b) || b.owner == null || !b.gameObject.activeInHierarchy) return;
            if (!b.enabled) Deactivate(b);
            else if (playing) Activate(b);
        }

        internal static void SetActive(GameObject go, bool value)
        {
            if (go.activeSelfValue == value) return;
            List<(GameObject, bool)> subtree = new List<(GameObject, bool)>();
            Collect(go.transform, subtree);
            go.activeSelfValue = value;
            foreach ((GameObject obj, bool wasActive) in subtree)
            {
                if (obj.activeInHierarchy == wasActive) continue;
                foreach (Component c in obj.components.ToArray())
                {
                    if (!(c is MonoBehaviour b)) continue;
                    if (wasActive)
                    {
                        b.StopAllCoroutines();
                        Deactivate(b);
                    }
                    else if (playing) Activate(b);
                }
            }
        }

        static void Collect(Transform t, List<(GameObject, bool)> into)
        {
            into.Add((t.gameObject, t.gameObject.activeInHierarchy));
            foreach (Transform child in t.children) Collect(child, into);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.owner = go;
            InitSerializedFields(component, 0);
            if (component is Transform t)
            {
                Transform old = go.transformValue;
                go.transformValue = t;
                if (old != null)
                {
                    t.localPosition = old.localPosition;
                    t.localRotation = old.localRotation;
                    t.localScale = old.localScale;
                    t.parentValue = old.parentValue;
                    t.parentValue?.children.Insert(t.parentValue.children.IndexOf(old), t);
                    t.parentValue?.children.Remove(old);
                    foreach (Transform child in old.children) child.parentValue = t;
                    t.children = old.children;
                    go.components[0] = t;
                    old.destroyed = true;
                    return t;
                }
            }
            go.components.Add(component);
            if (component is MonoBehaviour b)
            {
                behaviours.Add(b);
                if (playing && go.activeInHierarchy) Activate(b);
            }
            return component;
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) SetActive(go, false);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                objects.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) Deactivate(b);
                DestroyComponent(c);
            }
            obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                b.StopAllCoroutines();
                if (b.awoken) Send(b, "OnDestroy", null);
                behaviours.Remove(b);
            }
            c.owner.components.Remove(c);
            c.destroyed = true;
        }

        /// <summary>Sends a message to one behaviour; an exception in it is logged and play goes on.</summary>
        internal static bool Send(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = FindMethod(b.GetType(), name, value == null ? 0 : 1) ?? (value == null ? null : FindMethod(b.GetType(), name, 0));
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        /// <summary>An instance method of that name and parameter count, private ones and those of base classes included.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
            return methods[(type, name, parameters)] = found;
        }

        /// <summary>
        /// Every field of the engine's own types counts as serialized, private ones too. Unity
        /// skips private fields without SerializeField. Instantiate therefore copies their inner
        /// state, such as a LineRenderer's points or a Material's property tables.
        /// </summary>
        static bool Serialized(FieldInfo f) => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || f.DeclaringType.Assembly == typeof(Engine).Assembly);

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        /// <summary>As Unity's serializer does, fills null strings, lists, arrays, events and serializable classes.</summary>
        internal static void InitSerializedFields(object target, int depth)
        {
            if (depth > 7) return;
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                Type type = f.FieldType;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(target) != null || typeof(Object).IsAssignableFrom(type)) continue;
                if (type == typeof(string)) f.SetValue(target, "");
                else if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsClass && !type.IsAbstract && (type.IsSerializable || typeof(IList).IsAssignableFrom(type)) && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    object value = Activator.CreateInstance(type);
                    f.SetValue(target, value);
                    if (!(value is IList)) InitSerializedFields(value, depth + 1);
                }
            }
        }

        /// <summary>Clones a GameObject, or a component's GameObject, with its children; references inside the copy point at the copies.</summary>
        internal static Object Instantiate(Object original)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneHierarchy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    foreach (FieldInfo f in Fields(from.GetType()))
                        f.SetValue(pair.Value, CopyValue(f.GetValue(from), map, 0));
            if (playing && copy.activeInHierarchy)
            {
                copy.activeSelfValue = false;
                SetActive(copy, true);
            }
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool wasPlaying = playing;
            playing = false;
            GameObject copy = new GameObject(source.name) { activeSelfValue = source.activeSelfValue };
            map[source] = copy;
            foreach (Component c in source.components)
                map[c] = c is Transform && !(c is RectTransform) ? copy.transform : AddComponent(copy, c.GetType());
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (t is RectTransform rect) rect.sizeDelta = ((RectTransform)source.transform).sizeDelta;
            t.parentValue = parent;
            parent?.children.Add(t);
            playing = wasPlaying;
            foreach (Transform child in source.transform.children) CloneHierarchy(child.gameObject, t, map);
            return copy;
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || depth > 7) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            // A struct is returned as it stands, so Object references inside it are not remapped
            // to the copies. A public field holding a class that is not serializable ends up
            // shared by the original and the copy. Unity deserializes structs with remapped
            // references and does not copy non-serializable fields.
            if (!value.GetType().IsSerializable || value.GetType().IsValueType) return value;
            object clone = Activator.CreateInstance(value.GetType());
            foreach (FieldInfo f in Fields(value.GetType())) f.SetValue(clone, CopyValue(f.GetValue(value), map, depth + 1));
            return clone;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
