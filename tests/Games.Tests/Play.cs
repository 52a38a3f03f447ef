using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene is global: the tests play one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays behaviours through the Player on stubs/content, as the README's start command does.
public abstract class Play : IDisposable
{
    public static readonly string Content = Path.Combine(Root(), "stubs", "content");
    /// <summary>
    /// xUnit builds a fresh instance per test, so each test gets its own Player, released in
    /// Dispose.
    /// </summary>
    protected readonly Player player = new Player(Content);

    static string Root()
    {
        string dir = AppContext.BaseDirectory;
        // Searches upward from the test binaries for the solution file, so Content resolves at any
        // build output depth. At the filesystem root GetDirectoryName returns null, and
        // Path.Combine then throws.
        while (!File.Exists(Path.Combine(dir, "Games.sln")))
            dir = Path.GetDirectoryName(dir);
        return dir;
    }

    // The game's challenges, as the platform stand-in serves them.
    protected static JSONObject Challenges(int game) =>
        new JSONObject(File.ReadAllText(Path.Combine(Content, "games", game.ToString(), "ajax", "index.json")))["challenge_set"];

    // The printed screen line of the named object.
    protected static string Line(string print, string name) =>
        print.Split('\n').First(line => line == name || line.StartsWith(name + " "));

    // Clicks the behaviour's public method with no frame after it, as a click within a wait.
    protected static void Press(string method, params object[] args) =>
        Engine.Behaviour.GetType().GetMethod(method).Invoke(Engine.Behaviour, args);

    // Plays the game with nothing to download, then the clicks (a comma between two): none may act
    // on the challenges that are not there.
    protected static void Offline(string game, string clicks)
    {
        using Player offline = new Player("missing");
        // Any one of the three markers anywhere in the output fails the check.
        Assert.DoesNotMatch("error:|anim=|played=", offline.Start(game));
        foreach (string click in clicks.Split(','))
            Assert.DoesNotMatch("error:|anim=|played=", offline.Do(click));
    }

    public void Dispose() => player.Dispose();
}
