/*
 * Stand-in for the game engine's (Unity's) object model: Object (a destroyed one equals null),
 * GameObject with its components and Find, Component, MonoBehaviour with coroutines, Transform
 * with parent, children and world position, and Instantiate, which copies an object tree with its
 * components' serialized fields and points references inside the copied tree at the copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives only the bare name, while Unity's Object.ToString adds the type in parentheses, as
        /// in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Player.pendingDestroy.Add(obj);
            }
        }

        /// <summary>
        /// Only marks the object and its components destroyed, and sends no OnDisable or OnDestroy,
        /// which Unity calls on destroyed MonoBehaviours. A Transform is silently left alone, where
        /// Unity refuses to destroy it and logs an error.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c && !(c is Transform) && c != null)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(obj is Component) && (object)obj != null)
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            go.transform.root.gameObject.SetScene(Player.dontDestroyOnLoad);
        }

        public static Object Instantiate(Object original)
        {
            return Instantiate(original, null, false);
        }

        /// <summary>
        /// Only a GameObject can be the original here, because a component fails the cast with
        /// InvalidCastException. Unity instead copies that component's GameObject and returns the
        /// matching component. No OnEnable is sent either, unlike Unity.
        /// </summary>
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
        {
            var template = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = template.CloneTree(map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                Serialization.CopyFields(pair.Key, pair.Value, o => o != null && map.TryGetValue(o, out var mapped) ? mapped : o);
            }
            copy.name = template.name + "(Clone)";
            copy.SetScene(parent != null ? parent.gameObject.scene : Player.activeScene);
            if (parent != null)
            {
                copy.transform.SetParent(parent, instantiateInWorldSpace);
            }
            copy.AwakeTree();
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Player.SceneData scene;
        readonly Transform ownTransform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            ownTransform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            ownTransform.gameObject = this;
            this.components.Add(ownTransform);
            scene = Player.activeScene;
            Player.objects.Add(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted, where Unity throws for a tag that is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }

        internal bool InLoadedScene
        {
            get { return !destroyed && scene != null && scene.loaded; }
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
            {
                if (c is T found && !c.destroyed)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (var child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Serialization.Create(type);
            component.gameObject = this;
            components.Add(component);
            component.OnAdded();
            if (InLoadedScene && !Player.building)
            {
                Player.Awake(component);
            }
            return component;
        }

        /// <summary>
        /// Matches the whole name only. Unity treats a '/' in the name as a hierarchy path, which
        /// here only Player.Find does.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Player.LoadedObjects().FirstOrDefault(o => o.name == name);
        }

        /// <summary>
        /// Any tag string gives the matching objects or an empty array. Unity throws UnityException
        /// when the tag is not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Player.LoadedObjects().Where(o => o.tag == tag).ToArray();
        }

        internal void SetScene(Player.SceneData newScene)
        {
            scene = newScene;
            foreach (var child in transform.children)
            {
                child.gameObject.SetScene(newScene);
            }
        }

        internal void DestroyTree()
        {
            if (destroyed)
            {
                return;
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.DestroyTree();
            }
            transform.SetParent(null, true);
            foreach (var c in components)
            {
                c.destroyed = true;
            }
            destroyed = true;
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes) { tag = tag, layer = layer };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (var c in components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Serialization.Create(c.GetType());
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in transform.children)
            {
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal void AwakeTree()
        {
            if (!InLoadedScene || Player.building)
            {
                return;
            }
            foreach (var c in components.ToList())
            {
                Player.Awake(c);
            }
            foreach (var child in transform.children.ToList())
            {
                child.gameObject.AwakeTree();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

        internal virtual void OnAdded()
        {
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Player.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (var c in Player.coroutines.Where(c => c.owner == this))
            {
                c.done = true;
            }
        }
    }

    public class Transform : Component
    {
        [SerializeField] Vector3 m_LocalPosition;
        [SerializeField] Vector3 m_LocalScale = Vector3.one;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? m_LocalScale : Vector3.Scale(parentTransform.lossyScale, m_LocalScale); }
        }

        /// <summary>
        /// World position ignores rotation, which this stub does not keep: it is the parent's
        /// position plus the local position scaled by the parent's lossy scale. For example, a
        /// parent at (1,0,0) with lossy scale (2,2,2) and local (1,1,0) gives (3,2,0). Unity also
        /// applies the rotations.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? m_LocalPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, m_LocalPosition); }
            set { m_LocalPosition = parentTransform == null ? value : Divide(value - parentTransform.position, parentTransform.lossyScale); }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                gameObject.SetScene(newParent.gameObject.scene);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                m_LocalScale = parentTransform == null ? worldScale : Divide(worldScale, parentTransform.lossyScale);
            }
        }

        /// <summary>
        /// Searches direct children by exact name only, where Unity's Transform.Find also accepts a
        /// path such as "a/b" through nested children.
        /// </summary>
        public Transform Find(string name)
        {
            return children.FirstOrDefault(c => c.name == name);
        }

        public Transform FindChild(string name) { return Find(name); }

        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? a.x : a.x / b.x, b.y == 0 ? a.y : a.y / b.y, b.z == 0 ? a.z : a.z / b.z);
        }
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>Creates components and copies their serialized fields, as the engine does.</summary>
    static class Serialization
    {
        public static object Create(Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        public static void CopyFields(Object from, Object to, Func<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly;
                    if (serialized && Serializable(f.FieldType))
                    {
                        f.SetValue(to, Copy(f.GetValue(from), map));
                    }
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serializable(t.GetGenericArguments()[0]);
            }
            // Plain classes marked [Serializable] are not copied, unlike Unity, which serializes
            // them. A field of such a type keeps whatever the copy's constructor set.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t);
        }

        static object Copy(object value, Func<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map(o);
                case UnityEventBase e:
                    return e.Copy(map);
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        array.SetValue(Copy(array.GetValue(i), map), i);
                    }
                    return array;
                case IList list:
                    var copy = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                    {
                        copy.Add(Copy(item, map));
                    }
                    return copy;
                default:
                    return value;
            }
        }
    }
}
