using System;
using System.IO;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host as a player does, in a fresh PlayerPrefs folder, and presses its
/// buttons with the host's own commands. Whatever the game prints is kept, and no test may end
/// with an exception printed.
/// </summary>
public abstract class World : IDisposable
{
    protected StringWriter Output = new StringWriter();
    protected string Folder = Path.Combine(Path.GetTempPath(), "tanks-tests", Guid.NewGuid().ToString());

    protected World()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Folder);
        NotificationManager.Scheduled.Clear();
        Console.SetOut(Output);
        UnityEngine.Random.InitState(7);
        Program.Start();
    }

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    protected static GameObject Find(string name) { return Engine.objects.First(o => o.name == name); }
    protected static T Get<T>(string name) { return (T)(object)Find(name).GetComponent(typeof(T)); }
    protected static string TextOf(string name) { return Get<Text>(name).text; }
    protected static bool Active(string name) { return Find(name).activeSelf; }
    protected static Global G { get { return Global.Instance; } }
    protected static UIHandler UI { get { return UIHandler.Instance; } }
    protected static TextFileReader Reader { get { return TextFileReader.instance; } }

    /// <summary>Opens the map, plays level 1 and, unless told not to, skips its map view.</summary>
    protected static void PlayLevel(bool skip = true)
    {
        Run("call UIHandler.ClickOnPlayButtonUp", "call UIHandler.ClickOnMapScreenPlayButton", "wait 1.1");
        if (skip) Run("call TextFileReader.ClickOnSkip");
    }

    /// <summary>Puts a player shell of damage 100 on each enemy of the level.</summary>
    protected static void DestroyAllEnemies()
    {
        foreach (GameObject enemy in Reader.AllEnemies.ToList())
            Shell(enemy.transform.position, 100);
        Run("wait 0.1");
    }

    protected static GameObject Shell(Vector3 at, float damage)
    {
        GameObject shell = UnityEngine.Object.Instantiate((GameObject)Resources.Load("PlayerShell"), at, Quaternion.identity);
        shell.GetComponent<Tanks.BulletMovement>().Damage = damage;
        return shell;
    }
}
