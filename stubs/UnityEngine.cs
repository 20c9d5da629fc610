// Stand-in for the Unity engine, which cannot run here: the members the scripts call, run as
// Unity runs them. Player does the Unity player's part. Nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { C }

    public struct Vector3
    {
        public float x, y, z;
    }

    public class Transform
    {
        public Vector3 localPosition;
    }

    public class Object
    {
        public static void Destroy(GameObject obj)
        {
            // Destroy removes the object at once in this stub, while Unity waits until the end of
            // the current frame.
            obj.SetActive(false);
            Player.objects.Remove(obj);
        }

        public static void DontDestroyOnLoad(GameObject obj)
        {
            obj.kept = true;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag;
        public bool activeSelf = true;
        public Transform transform = new Transform();
        internal bool kept;
        internal List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

        public GameObject(string name)
        {
            this.name = name;
            Player.objects.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T behaviour = new T { gameObject = this };
            behaviours.Add(behaviour);
            Player.Send(behaviour, "Awake");
            return behaviour;
        }

        public void SetActive(bool value)
        {
            // Turning an object on here sends no Awake or OnEnable, which Unity would send.
            activeSelf = value;
            if (!value)
                foreach (MonoBehaviour behaviour in behaviours)
                    behaviour.StopAllCoroutines();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Player.objects.Find(o => o.activeSelf && o.tag == tag);
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject;
        internal bool started;
        // Each running coroutine with the frame time at which it resumes.
        internal Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();

        public Transform transform { get { return gameObject.transform; } }

        public void StartCoroutine(IEnumerator routine)
        {
            // A coroutine starts here even on an inactive object, which Unity refuses with an
            // error.
            routines.Add(routine, 0);
            Resume(routine);
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }

        internal void Resume(IEnumerator routine)
        {
            bool more = routine.MoveNext();
            if (!routines.ContainsKey(routine))
                return; // stopped while it ran
            if (!more)
                routines.Remove(routine);
            else if (routine.Current is WaitForSeconds wait)
                routines[routine] = Player.time + wait.seconds;
            else
                routines[routine] = Player.time; // end of this frame
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        public static void LoadLevel(string name)
        {
            // The old objects go and OnLevelWasLoaded is sent at once here, while Unity finishes
            // the load at the end of the frame.
            foreach (GameObject obj in Player.objects.Where(o => !o.kept).ToList())
                Object.Destroy(obj);
            loadedLevelName = name;
            Player.SendAll("OnLevelWasLoaded");
        }
    }

    public static class Player
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static float time;
        internal static KeyCode[] keysDown;

        public static void Frame(float deltaTime, params KeyCode[] keys)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            keysDown = keys;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started && b.gameObject.activeSelf))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            SendAll("Update");
            var ready = Behaviours().SelectMany(b => b.routines.Where(r => r.Value <= time).Select(r => (b, r.Key))).ToList();
            foreach (var (behaviour, routine) in ready)
                if (behaviour.routines.ContainsKey(routine))
                    behaviour.Resume(routine);
        }

        public static void Pause(bool pause)
        {
            SendAll("OnApplicationPause", pause);
        }

        internal static void SendAll(string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                Send(behaviour, message, args);
        }

        // Calls the message by name, public or not, with or without its parameter; only active objects get it.
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && behaviour.gameObject.activeSelf)
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.SelectMany(o => o.behaviours).ToList();
        }
    }
}
