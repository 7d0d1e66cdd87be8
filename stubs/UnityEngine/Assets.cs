// A plain stand-in for Unity's engine: animation, sound, sprites, resources and UI, with no
// drawing or audio; the host shows the state as text.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string lastTrigger;
        public void SetTrigger(string name) { lastTrigger = name; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>Unity's asset database is the host's part: it puts objects under a path.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object[]> assets = new Dictionary<string, Object[]>();

        public static void Put(string path, params Object[] objects) { assets[path] = objects; }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return assets.TryGetValue(path, out Object[] found) ? found.OfType<T>().ToArray() : new T[0];
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour { }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class CanvasScaler : Behaviour
    {
        public float scaleFactor = 1;
    }
}
