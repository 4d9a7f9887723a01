// Stand-in for the Unity engine, which does not run here: only the members the game's scripts call,
// plus the engine's own part (AddComponent, a parent for new objects, PlayerPrefs.SetInt, the mouse,
// scene building and Engine.Step) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal virtual bool Alive => true;

        public static void Destroy(Object obj)
        {
            ((GameObject)obj).End();
        }

        public static implicit operator bool(Object obj) => obj != null && obj.Alive;
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        private List<GameObject> children = new List<GameObject>();
        private GameObject parent;
        private bool activeSelf = true;
        private bool ended;
        public string name;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            this.parent = parent;
            parent?.children.Add(this);
            all.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && !ended && (parent == null || parent.activeInHierarchy);

        internal override bool Alive => !ended;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // As in the engine, only components of active objects are found.
        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject Find(string name) => all.FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        internal void End()
        {
            ended = true;
            all.Remove(this);
            parent?.children.Remove(this);
            foreach (GameObject child in children.ToArray())
            {
                child.End();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool Alive => gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal static List<Routine> routines = new List<Routine>();
        internal bool awoken, started;

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Engine.Method(this, methodName).Invoke(this, null));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Routine running = new Routine { steps = routine };
            routines.Add(running);
            running.Advance();
        }
    }

    internal class Routine
    {
        public IEnumerator steps;
        public float wait;

        // Runs to the next yield, as the engine does; an exception ends the coroutine and is logged.
        public void Advance()
        {
            bool more = false;
            Engine.Guard(() => more = steps.MoveNext());
            if (more)
            {
                wait = steps.Current is WaitForSeconds delay ? delay.seconds : 0f;
            }
            else
            {
                MonoBehaviour.routines.Remove(this);
            }
        }
    }

    /// <summary>
    /// The engine's frame loop, which the example and the tests drive.
    /// </summary>
    public static class Engine
    {
        /// <summary>Builds the objects of the scene with this build index, as its scene file would.</summary>
        public static Action<int> BuildScene;

        /// <summary>Whether the player holds the left mouse button (or a finger on the screen).</summary>
        public static bool mouseHeld;

        /// <summary>
        /// One frame of the given seconds: Awake, then Start, then Update on behaviours of active
        /// objects, then the coroutines whose scaled wait has passed.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Routine[] waiting = MonoBehaviour.routines.ToArray();
            MonoBehaviour[] behaviours = GameObject.all.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Awake", !behaviour.awoken);
                behaviour.awoken |= Running(behaviour);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Start", !behaviour.started);
                behaviour.started |= Running(behaviour);
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                Call(behaviour, "Update", behaviour.started);
            }
            foreach (Routine routine in waiting)
            {
                if (MonoBehaviour.routines.Contains(routine) && (routine.wait -= Time.deltaTime) <= 0f)
                {
                    routine.Advance();
                }
            }
            Input.heldBefore = mouseHeld;
        }

        internal static MethodInfo Method(MonoBehaviour behaviour, string name) =>
            behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        private static bool Running(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        private static void Call(MonoBehaviour behaviour, string name, bool due)
        {
            if (due && Running(behaviour))
            {
                Guard(() => Method(behaviour, name)?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null));
            }
        }

        // The engine logs an exception thrown by a script and goes on with the frame.
        internal static void Guard(Action script)
        {
            try
            {
                script();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            SceneManager.LoadScene(index);
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Opening " + url);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public static class Input
    {
        internal static bool heldBefore;

        // True only on the frame the left button (button 0) goes down.
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseHeld && !heldBefore;
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, int> saved = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static bool HasKey(string key) => saved.ContainsKey(key);
    }

    public static class Mathf
    {
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color gray => new Color(0.5f, 0.5f, 0.5f, 1f);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene left behind ends with its objects and coroutines; the new one is then built.
        public static void LoadScene(int sceneBuildIndex)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                go.End();
            }
            MonoBehaviour.routines.Clear();
            Application.loadedLevel = sceneBuildIndex;
            Engine.BuildScene?.Invoke(sceneBuildIndex);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}
