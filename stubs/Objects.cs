// Stand-in for the engine's scene objects (UnityEngine.GameObject, Component, Transform, MonoBehaviour,
// Rigidbody, Collider, the audio types, Animator and Sprite): the members that the game's scripts call and
// what the host needs to build a scene. Positions and rotations are world values: a parent does not carry
// its children along.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;

        /// <summary>Active, and so are all its parents.</summary>
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value)
                Engine.Awaken(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>The first active object with that tag, or null.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            Engine.Send(new[] { this }, methodName, value, options);

        /// <summary>Sends the message to this object and to all below it.</summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options) => Engine.Send(Tree(this), methodName, null, options);

        static IEnumerable<GameObject> Tree(GameObject o) => o.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(o);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time);

        public void StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

    /// <summary>A body of mass 1 with no gravity: forces and torques change its velocity and spin at the next
    /// physics step, drag slows it, FreezeAll holds it still.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag;
        public RigidbodyConstraints constraints;
        Vector3 force, torque;

        public void AddForce(Vector3 force) => this.force += force;
        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
        public void AddTorque(Vector3 torque) => this.torque += torque;

        internal void Step(float dt)
        {
            if (constraints == RigidbodyConstraints.FreezeAll)
            {
                velocity = angularVelocity = Vector3.zero;
            }
            else
            {
                velocity = (velocity + force * dt) * MathF.Max(0f, 1f - drag * dt);
                angularVelocity += torque * dt;
                transform.position += velocity * dt;
                float turn = angularVelocity.magnitude * dt;
                if (turn > 0f)
                    transform.rotation = Quaternion.AngleAxis(turn * 180f / MathF.PI, angularVelocity) * transform.rotation;
            }
            force = torque = Vector3.zero;
        }
    }

    public class Collider : Component { }

    public class AudioClip { }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name) => Debug.Log($"Animator of {gameObject.name}: trigger {name}");
    }

    /// <summary>A blank picture with a name.</summary>
    public class Sprite
    {
        public string name;
    }
}
