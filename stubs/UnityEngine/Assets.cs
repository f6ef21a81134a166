// Stand-in for the Unity engine (UnityEngine): assets (Sprite, Texture2D, Material, TextAsset, AudioClip), AudioSource, Animator, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Texture sizes, a sprite's texture and pivot, clip data and header text are dropped here.
    /// Animator.Play does nothing, and AudioSource.Play only prints the clip name, whereas Unity
    /// plays the sound.
    /// </summary>
    public class Texture : Object { }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }

    public class Material : Object { }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public sealed class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip(name);
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Console.WriteLine("Sound: " + clip.name);
        }
        public void Stop() => isPlaying = false;
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
