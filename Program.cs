using System;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// The start: what the game's first scene does. Boots the engine stand-in, starts the game's core,
/// and runs the frame loop until the game quits or --frames N have run.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        int frames = -1;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--frames" && i + 1 < args.Length) frames = int.Parse(args[++i]);
            else if (args[i] == "--save" && i + 1 < args.Length) Application.persistentDataPath = args[++i];
        }

        Engine.Instance.Init();
        Loader.Instance.Init(Application.persistentDataPath);

        FrameLoop.Run(frames);
        return 0;
    }
}
