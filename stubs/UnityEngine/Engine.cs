// Stand-ins for small parts of the Unity engine: Time on the real clock, Random, Debug.Log on
// standard output, Resources and Caching, which have nothing to free here, and the exception for
// a destroyed object that is still used.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float lastFrame;

        /// <summary>Seconds since the program started.</summary>
        public static float time
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }

        /// <summary>The last frame's length, at most a third of a second, as Unity caps it.</summary>
        public static float deltaTime { get; private set; }

        internal static void Tick()
        {
            float now = time;
            deltaTime = Math.Min(now - lastFrame, 1f / 3f);
            lastFrame = now;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>From min up to max, max left out.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, Math.Max(min, max));
        }

        public static float Range(float min, float max)
        {
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Caching
    {
        public static void ClearCache()
        {
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }
}
