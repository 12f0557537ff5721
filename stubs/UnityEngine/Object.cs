// Stand-in for Unity (not the engine): objects, game objects, components and transforms, with only
// the members that the game's scripts, the LeanTween replacement, the engine layer and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        /// A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
            bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && m_destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static Object Instantiate(Object original)
        {
            // Unity also clones a component passed here and returns the copy's component. This
            // stub casts the argument to GameObject, so any other Object throws an
            // InvalidCastException.
            return Runtime.Clone((GameObject)original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static void Destroy(Object obj)
        {
            Runtime.s_pendingDestroys.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            Runtime.DestroyNow(obj);
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            return Runtime.Components(includeInactive).Where(type.IsInstanceOfType).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Runtime.Components(false).OfType<T>().FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf { get; internal set; } = true;

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// A RectTransform among the types takes the place of the Transform, as in Unity.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Runtime.s_objects.Add(this);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
            {
                AddComponent(type);
            }
        }

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (parentActive)
            {
                Runtime.Activated(this, value);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// Adds first what the type's RequireComponent attributes name and the object lacks.
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type needed in require.m_types.Where(t => !m_components.Any(t.IsInstanceOfType)))
                {
                    AddComponent(needed);
                }
            }
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                Runtime.Enable(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return m_components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// Depth first, the object itself included; inactive objects only when asked for.
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return new T[0];
            }
            return m_components.OfType<T>().Concat(transform.m_children.ToArray().SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
        }

        public override string name
        {
            // Only the getter is overridden, so setting a component's name writes the inherited
            // auto-property's field and leaves the GameObject's name unchanged. Unity instead
            // renames the GameObject.
            get { return m_gameObject.name; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        /// The copy that Instantiate makes of a built-in component: all of its state.
        internal virtual Component CopyState()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_enabled;
        internal bool m_started;

        /// <summary>
        /// Unity's StartCoroutine returns a Coroutine that StopCoroutine can take, but these return
        /// nothing.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Runtime.StartCoroutine(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Runtime.Find(GetType(), methodName).Invoke(this, null));
        }
    }

    /// Positions, z rotations and scales compose through the parents, as in a 2D game.
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition { get; set; }

        /// <summary>
        /// The stub's position, rotation and up math use only the z angle, so x and y angles are
        /// stored but ignored, unlike Unity's full 3D rotation.
        /// </summary>
        public Vector3 localEulerAngles { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
            set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 up
        {
            get { return Rotate(Vector3.up, WorldAngle); }
        }

        internal float WorldAngle
        {
            get { return localEulerAngles.z + (m_parent == null ? 0f : m_parent.WorldAngle); }
        }

        internal Vector3 LossyScale
        {
            get { return m_parent == null ? localScale : Vector3.Scale(localScale, m_parent.LossyScale); }
        }

        /// Keeps the world position, rotation and scale, as Unity does.
        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Vector3 worldScale = LossyScale;
            float worldAngle = WorldAngle;
            bool wasActive = gameObject.activeInHierarchy;
            m_parent?.m_children.Remove(this);
            m_parent = newParent;
            newParent?.m_children.Add(this);
            if (newParent != null)
            {
                Vector3 s = newParent.LossyScale;
                worldScale = new Vector3(worldScale.x / s.x, worldScale.y / s.y, worldScale.z / s.z);
                worldAngle -= newParent.WorldAngle;
            }
            localScale = worldScale;
            localEulerAngles = new Vector3(localEulerAngles.x, localEulerAngles.y, worldAngle);
            position = worldPosition;
            if (wasActive != gameObject.activeInHierarchy)
            {
                Runtime.Activated(gameObject, !wasActive);
            }
        }

        internal void AttachChild(Transform child)
        {
            child.m_parent = this;
            m_children.Add(child);
        }

        internal void DetachFromParent()
        {
            m_parent?.m_children.Remove(this);
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = Rotate(Vector3.Scale(point, localScale), localEulerAngles.z) + localPosition;
            return m_parent == null ? local : m_parent.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Rotate((m_parent == null ? point : m_parent.InverseTransformPoint(point)) - localPosition, -localEulerAngles.z);
            return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
        }

        internal static Vector3 Rotate(Vector3 v, float degrees)
        {
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
