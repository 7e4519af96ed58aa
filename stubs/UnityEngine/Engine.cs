// Stand-in for the rest of the Unity engine that src/ calls (the engine can't be had here):
// the log, time, maths, random numbers, audio, inspector attributes and the Android bridge.
using System;

namespace UnityEngine
{
    public class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => LogError(exception.GetType().Name + ": " + exception.Message);
    }

    public class Time
    {
        public static float unscaledDeltaTime { get; internal set; }
    }

    public struct Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Max(0, Math.Min(1, t));
    }

    public class Random
    {
        private static readonly System.Random generator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)((maxInclusive - minInclusive) * (generator.Next(int.MaxValue) / (double)(int.MaxValue - 1)));

        public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;
    }

    // No audio device here: playing is silent.
    public class AudioSource : Component
    {
        public void Play() { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HideInInspector : Attribute { }

    // Stands for a Java class on the Android side, with its ad SDK: each call is printed.
    public class AndroidJavaClass
    {
        private readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            return default(T);
        }
    }
}
