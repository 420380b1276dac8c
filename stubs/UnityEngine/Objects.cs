// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// MonoBehaviour, Transform): only the members the game's scripts call. PlayerHost runs their
// Awake, OnEnable, Start, Update and OnGUI the way the Unity player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool gone => destroyed;

        /// <summary>
        /// Destruction takes effect at once here. Unity defers it until after the current Update
        /// loop, so there the object still compares unequal to null for the rest of that frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                PlayerHost.Destroy(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // A prefab is instantiated by building it anew, then it wakes at once as in Unity.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject that has a build function, as a registered prefab does, can be
            // instantiated here. Unity copies any object, including components and plain scene
            // objects.
            GameObject go = ((GameObject)original).build();
            go.name = original.name + "(Clone)";
            go.transform.position = position;
            go.transform.rotation = rotation;
            PlayerHost.Load(go);
            return go;
        }

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.gone, bNull = ReferenceEquals(b, null) || b.gone;
            return aNull || bNull ? aNull == bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public sealed class GameObject : Object
    {
        internal Func<GameObject> build;   // set on a prefab: what Instantiate makes of it
        internal bool active = true, loaded;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating calls no OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            if (value && loaded)
            {
                PlayerHost.Enable(this);
            }
        }

        /// <summary>
        /// Unity runs Awake and OnEnable of a script added to an active object at once. Here they
        /// run only through Load or a later SetActive(true).
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => PlayerHost.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Camera camera => GetComponent<Camera>();
        internal override bool gone => destroyed || gameObject.destroyed;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
            {
                PlayerHost.coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            PlayerHost.invokes.Add(new PlayerHost.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate });
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition and localRotation, so the world pose moves. Unity's parent
            // setter keeps the world position and rotation instead.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Ignores the parent's scale, which Unity applies to localPosition.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 forward => rotation * Vector3.forward;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal Func<bool> ready;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        // Runs to the next yield and says what it waits for; false once the routine has ended.
        internal bool Step()
        {
            if (!routine.MoveNext())
            {
                return false;
            }
            int frame = PlayerHost.frameCount;
            switch (routine.Current)
            {
                case WaitForSeconds wait:
                    float at = Time.time + wait.seconds;
                    ready = () => Time.time >= at;
                    break;
                case AsyncOperation operation:
                    ready = () => operation.isDone;
                    break;
                // A yielded Coroutine also falls here and resumes on the next frame. Unity waits
                // for that coroutine to finish.
                default:
                    ready = () => PlayerHost.frameCount > frame;
                    break;
            }
            return true;
        }
    }
}
