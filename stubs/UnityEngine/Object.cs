// Stand-in for the Unity engine: objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null and is false in a condition, as in the engine.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, null) || ReferenceEquals(b, null) ? !Alive(a) && !Alive(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => Alive(o);

        /// <summary>
        /// Destroys the object at once and removes it from PlayerLoop.objects now, unlike Unity,
        /// which destroys it at the end of the current frame.
        /// </summary>
        public static void Destroy(GameObject obj) => obj.Kill();

        /// <summary>
        /// Clones the original's whole object tree under parent and points every field that refers
        /// inside the tree, in lists and arrays too, at the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original.gameObject, parent, map);
            copy.name += "(Clone)";
            foreach (var script in map.Values.OfType<MonoBehaviour>())
            {
                for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        field.SetValue(script, Remap(field.GetValue(script), field.FieldType, map));
                    }
                }
            }
            if (!PlayerLoop.loading && copy.activeInHierarchy)
            {
                PlayerLoop.Wake(copy);
            }
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components)
            {
                if (component is Transform)
                {
                    continue;
                }
                // Copies every field of the component, private and unserialized ones included,
                // unlike Unity's Instantiate, which copies only serialized fields.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awake = behaviour.live = behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
            {
                Clone(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Remap(object value, Type type, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped))
            {
                return mapped;
            }
            if (!(value is IList list))
            {
                return value;
            }
            var copy = list is Array array ? (IList)array.Clone() : (IList)Activator.CreateInstance(type, list);
            for (int each = 0; each < copy.Count; each++)
            {
                copy[each] = Remap(copy[each], null, map);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends Awake and OnEnable, or OnDisable, to the tree whose activity in the hierarchy
        /// changes; while a scene loads, the loader wakes it afterwards.
        /// </summary>
        public void SetActive(bool value)
        {
            var was = activeInHierarchy;
            activeSelf = value;
            if (PlayerLoop.loading || was == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                PlayerLoop.Wake(this);
            }
            else
            {
                PlayerLoop.Sleep(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (!PlayerLoop.loading && activeInHierarchy)
            {
                PlayerLoop.Wake(this);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)components.Find(component => component is T);

        internal void Kill()
        {
            PlayerLoop.Sleep(this);
            foreach (var child in transform.children.ToArray())
            {
                child.gameObject.Kill();
            }
            transform.parent = null;
            destroyed = true;
            components.ForEach(component => component.destroyed = true);
            PlayerLoop.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity, which calls
        /// them when enabled is toggled on an active object.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public void StopAllCoroutines() => PlayerLoop.coroutines.RemoveAll(routine => routine.owner == this);
    }

    public class ScriptableObject : Object
    {
    }

    public class Texture2D : Object
    {
    }

    /// <summary>
    /// Positions of children add up their parents' positions; rotation and scale leave them be.
    /// </summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => parentTransform ? parentTransform.position + localPosition : localPosition;
            set => localPosition = parentTransform ? value - parentTransform.position : value;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation.eulerAngles += new Vector3(xAngle, yAngle, zAngle);
    }
}
