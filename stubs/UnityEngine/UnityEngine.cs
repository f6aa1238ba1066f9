// A plain stand-in for the Unity engine, which can't be had here. It holds only the members that
// the scripts in src/ call and what example/ needs to do the engine's part; nothing is drawn and
// no sound is played: what would be played is written to the log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        // Every object made in this process, oldest first, so the newest scene is searched first.
        static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();

        public string tag;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.LastOrDefault(o => o.activeSelf && o.tag == tag);
        }

        // Calls the method of that name, private ones too, on each component that has one.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                MethodInfo method = component.GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                method?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
    }

    // Blank placeholders: a name only.
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("Playing " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("Playing once " + oneShot.name);
        }
    }

    public static class Debug
    {
        // The engine's log goes to standard error, so the screen on standard output stays clean.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        // Set by whoever runs the player; Quit ends it.
        public static bool isPlaying;

        public static void Quit()
        {
            isPlaying = false;
        }
    }

    public static class Input
    {
        // The key released in the current frame, set by whoever runs the frames, or null.
        public static string releasedKey;

        public static bool GetKeyUp(string key)
        {
            return key == releasedKey;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
    }

    public class Button : Component
    {
    }
}
