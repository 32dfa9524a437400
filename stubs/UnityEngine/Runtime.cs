// Stand-in for Unity's engine: Time, Random, Debug, Application and Screen.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// Derived from the fixed step, not measured per frame as in Unity.
        /// </summary>
        public static float deltaTime => fixedDeltaTime * timeScale;
    }

    public static class Random
    {
        /// <summary>
        /// Seed 0 makes draws repeat across runs, whereas Unity seeds itself anew each run.
        /// </summary>
        static System.Random random = new System.Random(0);

        public static void InitState(int seed) => random = new System.Random(seed);

        // The upper bound is excluded; with min > max the result lies in (max, min].
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (minInclusive == maxExclusive) return minInclusive;
            return minInclusive < maxExclusive ? random.Next(minInclusive, maxExclusive) : random.Next(maxExclusive + 1, minInclusive + 1);
        }

        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            string text = message?.ToString() ?? "Null";
            Console.Error.WriteLine(text);
            StandInHost.Errors.Add(text);
        }

        /// <summary>
        /// Draws nothing, unlike Unity.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName)
                {
                    case "ru": return SystemLanguage.Russian;
                    case "uk": return SystemLanguage.Ukrainian;
                    case "be": return SystemLanguage.Belarusian;
                    default: return SystemLanguage.English;
                }
            }
        }

        // Sends OnApplicationQuit to the active scripts, then asks the host to end the run.
        public static void Quit()
        {
            Engine.BroadcastToActive("OnApplicationQuit");
            Engine.quitRequested = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, where Unity reports the real screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }
}
