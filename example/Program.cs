// The start: registers the scenes in build order and runs the engine stand-in on the console.
// `dotnet run --project example` plays from the splash; `-- 3` plays the keyboard test scene alone.
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        return Host.Run(Console.In, args.Length > 0 ? int.Parse(args[0]) : 0);
    }
}
