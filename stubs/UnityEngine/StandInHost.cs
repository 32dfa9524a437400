// Stand-in for Unity's engine: StandInHost, the one class here that Unity does not have (the host's controls).
// It lets the host do what the Unity player does: register scenes, keep prefabs, run frames, deliver input,
// and see the saved prefs and the logged errors.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class StandInHost
    {
        static string prefsPath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        // The build index is the order of registration (0, 1, 2, ...).
        public static void RegisterScene(string name, Action build) => Engine.scenes.Add((name, build));

        // Takes go and its children out of the scene: no frames, messages, physics, Find or tags see
        // them, scene loads keep them, and they can be instantiated any number of times.
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.SetParentQuiet(null, true);
            Engine.SetFlags(go, keep: false, prefab: true);
            return go;
        }

        public static void Frame() => Engine.Frame();

        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.fixedDeltaTime));
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        public static void Press(float x, float y) { Input.Press(x, y); Engine.Frame(); }
        public static void Drag(float x, float y) { Input.Move(x, y); Engine.Frame(); }
        public static void Release() { Input.Release(); Engine.Frame(); }
        public static void Key(KeyCode key) { Input.Key(key); Engine.Frame(); }

        public static string PrefsPath { get => prefsPath; set => prefsPath = value; }

        // Every saved key and its value as text, sorted by key.
        public static IEnumerable<KeyValuePair<string, string>> Prefs => PlayerPrefs.All();

        public static readonly List<string> Errors = new List<string>();

        public static bool QuitRequested => Engine.quitRequested;

        public static void Reset() => Engine.Reset();
    }
}
