// The host's part: registers the game's scenes, loads the menu and plays the player's typed
// commands, one a line, from standard input or from the file named as the first argument.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        StandInHost.Frame();
        Commands.PrintErrors(Console.Out);

        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while (!StandInHost.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            Commands.Run(line, Console.Out);
        }
        return 0;
    }
}

public static class Scenes
{
    public static readonly int LevelCount = 15;

    // Build order: Menu, Preloader, Arcade, then level n at index 3 + n.
    public static void Register()
    {
        StandInHost.RegisterScene("Menu", MenuScene.Build);
        StandInHost.RegisterScene("Preloader", () => Build.Obj("SceneLoader").AddComponent<SceneLoader>());
        StandInHost.RegisterScene("Arcade", ArcadeScene.Build);
        for (int n = 0; n < LevelCount; n++)
        {
            int level = n;
            StandInHost.RegisterScene("Level" + level, () => LevelScene.Build(level));
        }
    }
}
