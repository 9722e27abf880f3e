// Stand-in for the Unity engine: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour, with the members the game's scripts call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object compares equal to null.
        private static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && !Alive(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target) =>
            ((target as GameObject) ?? ((Component)target).gameObject).keep = true;

        /// <summary>
        /// The original is cast to GameObject, so a component passed here throws
        /// InvalidCastException in this stub, whereas Unity clones the component's whole object and
        /// returns the copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)Engine.Clone((GameObject)(Object)original, null);

        /// <summary>
        /// The rotation argument is ignored here, while Unity gives the clone that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Engine.Clone((GameObject)(Object)original, position);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true, keep, prefab;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.ActiveChanged(this);
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() where T : Component =>
            components.OfType<T>().FirstOrDefault(c => !c.destroyed);

        public T[] GetComponents<T>() where T : Component =>
            components.OfType<T>().Where(c => !c.destroyed).ToArray();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = Attach((Component)Activator.CreateInstance(type));
            Engine.Added(component);
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool CompareTag(string value) => gameObject.CompareTag(value);
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Quaternion rotation => Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z);

        /// <summary>
        /// Angles are summed per axis and wrapped with %, which keeps negatives; Unity composes
        /// quaternions and reports eulerAngles within 0 to 360.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            eulerAngles = new Vector3((eulerAngles.x + xAngle) % 360f, (eulerAngles.y + yAngle) % 360f, (eulerAngles.z + zAngle) % 360f);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls no OnEnable or OnDisable, as Unity's property
        /// does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void Invoke(string methodName, float time) => Engine.Schedule(this, methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Schedule(this, methodName, time, repeatRate);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double at;
        internal long afterFrame;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
