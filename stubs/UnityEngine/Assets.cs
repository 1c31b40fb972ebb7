// Stand-in for the Unity engine's assets and the components that play them: Resources.Load from
// Assets/Resources/ (a prefab is a JSON file naming the object, its component types and children),
// JsonUtility, and Animator, ParticleSystem and AudioSource, which record what they were told.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class ParticleSystem : Component
    {
        public int playCount;
        public void Play() => playCount++;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Resources
    {
        private class PrefabNode
        {
            public string name;
            public bool active = true;
            public List<string> components = new List<string>();
            public List<PrefabNode> children = new List<PrefabNode>();
        }

        // path is relative to Assets/Resources/ and has no extension, as in the engine.
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Assets/Resources", Path.GetDirectoryName(path));
            string file = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (file == null)
                return null;
            string name = Path.GetFileName(path);
            Object asset;
            if (typeof(T) == typeof(GameObject))
                asset = Build(JsonUtility.FromJson<PrefabNode>(File.ReadAllText(file)));
            else if (typeof(T) == typeof(TextAsset))
                asset = new TextAsset { text = File.ReadAllText(file) };
            else
                asset = (Object)Activator.CreateInstance(typeof(T));
            asset.name = name;
            return (T)asset;
        }

        // A prefab stays out of the scene; Instantiate copies it in.
        private static GameObject Build(PrefabNode node)
        {
            var go = new GameObject(node.name, false);
            foreach (string typeName in node.components)
                go.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null));
            foreach (PrefabNode child in node.children)
                Build(child).transform.SetParent(go.transform, false);
            go.SetActive(node.active);
            return go;
        }
    }
}
