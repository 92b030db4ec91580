// Stand-in for UnityEngine, the game's engine, which can't run here: plain objects with the members
// that FemmeMerc and its host call, and the engine's calls of Awake and Start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        internal static void SendMessage(object target, string methodName)
        {
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public void SetParent(Transform parent)
        {
            // This only adds the object to the new parent's list: it never leaves an old parent,
            // and a null parent throws here. Unity moves the object and takes null as the scene
            // root.
            parent.children.Add(this);
        }
    }

    public class Renderer : Component
    {
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            // Awake and Start both run inside AddComponent here. Unity runs Awake then but defers
            // Start until just before the object's first frame update.
            SendMessage(component, "Awake");
            SendMessage(component, "Start");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return components.OfType<T>().Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var instance = new T();
            SendMessage(instance, "Awake");
            return instance;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Any name gives a new shader here, while Unity returns null for a shader it can't
            // find.
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Shader shader { get; set; }
    }

    public class Mesh : Object
    {
    }

    public class Sprite : Object
    {
    }

    // The bundle's art is missing: the placeholder names one asset path a line, and each asset is a blank object named after its file.
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static AssetBundle LoadFromStream(Stream stream)
        {
            var bundle = new AssetBundle();
            using (var reader = new StreamReader(stream))
            {
                for (string path = reader.ReadLine(); path != null; path = reader.ReadLine())
                {
                    bundle.assets[path.Trim()] = null;
                }
            }
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object, new()
        {
            if (!assets.TryGetValue(name, out Object asset))
            {
                return null;
            }
            if (asset == null)
            {
                string fileName = name.Substring(name.LastIndexOfAny(new[] { '/', '\\' }) + 1);
                asset = assets[name] = new T { name = fileName.Substring(0, fileName.LastIndexOf('.')) };
            }
            return asset as T;
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
