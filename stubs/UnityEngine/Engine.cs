// A plain stand-in for the rest of the Unity engine that the project calls, not a rebuild of it.
using System;
using System.IO;

namespace UnityEngine
{
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// Leaves out the maximum
        /// </summary>
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public static class Mathf
    {
        public static int Abs(int value) { return Math.Abs(value); }
    }

    public enum KeyCode { M }

    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
    }

    public static class Application
    {
        public static void Quit() { Host.QuitCalled = true; }
    }

    public class Canvas
    {
        public static void ForceUpdateCanvases() { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/[path].txt beside the running program, or gives null where there is none
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// No speaker here: it keeps the clip it last played
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip lastPlayed { get; private set; }

        public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
    }
}
