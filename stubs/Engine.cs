// Stand-in for the Unity engine: objects, components and the frame loop, only what src/ and the
// host call. No renderer and no physics; the host runs the frames and reports the collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// The object leaves the scene at the end of the frame in which t seconds of game time
        /// have passed.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            GameObject gameObject = (GameObject)obj;
            gameObject.destroyAt = Math.Min(gameObject.destroyAt, Time.fixedTime + t);
        }

        /// <summary>
        /// Copies a GameObject with its components and their serialized fields (public, or marked
        /// SerializeField), as the engine does with a prefab; the others keep their initial values.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            foreach (Component component in source.components.Skip(1))
            {
                Component made = copy.AddComponent(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        field.SetValue(made, field.GetValue(component));
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal float destroyAt = float.PositiveInfinity;

        /// <summary>
        /// A new object joins the scene now loaded.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(behaviour, methodName, value);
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
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>
        /// Moves in the object's own space.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();

        public static void print(object message)
        {
            Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Runs the routine up to its first yield; the engine resumes it once each frame, or once
        /// a WaitForSeconds has passed in game time.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((routine, Time.fixedTime + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal void Resume()
        {
            foreach (var waiting in routines.ToArray())
            {
                if (Time.fixedTime >= waiting.at)
                {
                    routines.Remove(waiting);
                    StartCoroutine(waiting.routine);
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Animator : Component
    {
        public float speed = 1;
        /// <summary>
        /// The state playing; there is no animation to draw.
        /// </summary>
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject;

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    /// <summary>
    /// The host's side of the engine: the scene's objects, and the frames that it runs.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        /// <summary>
        /// What the player does at the end of this frame outside the game, such as closing an ad.
        /// </summary>
        internal static Action nextFrame;
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls a script's method by name, public or private, as the engine does; a script that
        /// lacks it is passed over.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            if (!methods.TryGetValue((behaviour.GetType(), name), out MethodInfo method))
                methods[(behaviour.GetType(), name)] = method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, args);
        }

        internal static void Wake(GameObject gameObject)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
                Call(behaviour, "Awake");
        }

        /// <summary>
        /// One frame of the given length: Start of the behaviours not yet started, Update of each
        /// on an active object, the coroutines, then the destroyed objects leave and the player acts.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.frame = seconds;
            Time.fixedTime += Time.deltaTime;
            MonoBehaviour[] live = objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in live.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in live)
                Call(behaviour, "Update");
            foreach (MonoBehaviour behaviour in live)
                behaviour.Resume();
            Remove(o => o.destroyAt <= Time.fixedTime);
            Action due = nextFrame;
            nextFrame = null;
            due?.Invoke();
        }

        /// <summary>
        /// The matching objects leave the scene, after their scripts' OnDestroy.
        /// </summary>
        internal static void Remove(Func<GameObject, bool> leaving)
        {
            foreach (GameObject gameObject in objects.Where(leaving).ToArray())
            {
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
                    Call(behaviour, "OnDestroy");
                objects.Remove(gameObject);
            }
        }
    }
}
