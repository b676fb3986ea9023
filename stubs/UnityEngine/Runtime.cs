// Stand-in for Unity's input, camera, audio, sprites, console and script attributes (Input, KeyCode,
// Cursor, Camera, AudioClip, AudioSource, Sprite, SpriteRenderer, Debug, the attributes). The console
// is the speaker: a played clip writes one line. The host presses keys, holds axes and moves the mouse.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Space = 32, R = 114, Mouse0 = 323 }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new();
        static readonly Dictionary<string, float> axes = new();

        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        /// <summary>The host's part: the key is down for the next frame.</summary>
        public static void PressKey(KeyCode key) => pressed.Add(key);

        /// <summary>The host's part: the axis keeps this value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        internal static void EndFrame() => pressed.Clear();
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    /// <summary>An orthographic camera on a 1200 x 600 pixel screen.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth => 1200;
        public int pixelHeight => 600;

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            var unit = orthographicSize * 2 / pixelHeight;
            return transform.position + new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, position.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>A silent clip of lengthSamples / frequency seconds.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new() { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;

        public void Play() {
            if (clip != null) Console.WriteLine($"  ♪ {clip.name}");
        }

        public void Stop() { }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine($"Error: {message}");
        public static void LogException(Exception exception) => Console.WriteLine(exception);
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }

    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) => this.loadType = loadType;
        public RuntimeInitializeLoadType loadType { get; }
    }
}
