using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes on a fresh engine in a fresh working folder, with no account
/// signed in, English as the system language and no server unless it starts one.
/// </summary>
public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly string folder = Environment.CurrentDirectory;
    StubServer server;

    protected Play()
    {
        Environment.CurrentDirectory = Directory.CreateTempSubdirectory("game").FullName;
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        SignIn(null, null);
        Scenes.Server = "http://127.0.0.1:" + FreePort();
        Console.SetOut(output);
        Scenes.Register();
        Host.Reset();
    }

    public void Dispose()
    {
        server?.Stop();
        Console.SetOut(console);
        Environment.CurrentDirectory = folder;
    }

    protected StubServer StartServer()
    {
        int port = FreePort();
        server = new StubServer(port);
        server.Start();
        Scenes.Server = "http://127.0.0.1:" + port;
        return server;
    }

    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    protected static void SignIn(string name, string mail)
    {
        Environment.SetEnvironmentVariable("FB_USER_NAME", name);
        Environment.SetEnvironmentVariable("FB_USER_EMAIL", mail);
    }

    protected static void Prefs(string json) => File.WriteAllText("PlayerPrefs.json", json);

    /// <summary>A new start of the game, as after closing it: the engine forgets everything but the files.</summary>
    protected static void Restart() => Host.Reset();

    /// <summary>Loads the scene, then does the console lines; returns what they printed.</summary>
    protected string Start(int scene, string lines)
    {
        Host.Load(scene);
        return Do(lines);
    }

    protected string Do(string lines)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string line in lines.Split('\n')) Host.Do(line);
        return output.ToString().Substring(start);
    }

    protected string Screen() => Do("screen");

    /// <summary>From the splash through the menu to the game scene, the camera finding the box, the round started.</summary>
    protected string Round(string box) => Start(0, "wait 3.5\nclick Start\nclick Run\nwait 0.1\nclick " + box + "\nclick Start");

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static string[] Lines(string printed, string prefix) => printed.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith(prefix)).ToArray();
}
