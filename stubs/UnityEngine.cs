// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts,
// the example and the tests call, plain but working. There are no frames, physics or rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        bool destroyed;

        public static implicit operator bool(Object exists)
        {
            return exists != null && !exists.destroyed;
        }

        /// <summary>
        /// Removal here happens at once. Unity defers it until after the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
                component.gameObject.components.Remove(component);
            if (obj != null)
                obj.destroyed = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// No Awake runs here, which is why Room sends it. Unity calls Awake when a script is added
        /// to an active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.Find(c => c is T) is T found ? found : default;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// Calls the method, private ones too, on every component that has it, and runs a coroutine
        /// it returns to its end at once. A script's exception is logged and the rest goes on.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message with no receiver is skipped silently. Unity by default logs an error
                // for this.
                if (method == null)
                    continue;
                try
                {
                    object result = method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
                    if (result is IEnumerator routine)
                        while (routine.MoveNext()) { }
                }
                catch (Exception e)
                {
                    Exception error = e is TargetInvocationException ? e.InnerException : e;
                    Console.Error.WriteLine(error.GetType().Name + ": " + error.Message);
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// The position is stored as set and never combined with the parent's, unlike Unity, where
        /// moving a parent moves its children.
        /// </summary>
        public Vector3 position { get; set; }
        /// <summary>
        /// rotation and localRotation are separate stored values here, while in Unity one is
        /// derived from the other through the parent.
        /// </summary>
        public Quaternion rotation { get; set; }
        public Quaternion localRotation { get; set; }

        /// <summary>
        /// The rotation as turns in degrees from 0 to 360 about z, then x, then y.
        /// </summary>
        public Vector3 eulerAngles
        {
            get
            {
                Quaternion q = rotation;
                double x = Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
                double y = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
                double z = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }

        static float Degrees(double radians)
        {
            return (float)((radians * 180 / Math.PI + 360) % 360);
        }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Light : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }
    }

    public static class Mathf
    {
        /// <summary>
        /// The shortest turn from current to target, in degrees from -180 to 180.
        /// </summary>
        public static float DeltaAngle(float current, float target)
        {
            float delta = (target - current) % 360f;
            if (delta > 180f)
                delta -= 360f;
            else if (delta < -180f)
                delta += 360f;
            return delta;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return generator.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// There are no frames here, so a coroutine does not wait.
    /// </summary>
    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }
}
