using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example as a player would, from a fresh state: no objects, no saved settings and
/// SC_Global's static fields as at launch. Each Type returns what the game printed for those lines.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected Game game;

    /// <summary>Starts the game on a channel after the saved state is set; returns what the launch printed.</summary>
    protected string Launch(string channel = "OTHER", Action saved = null)
    {
        Host.Reset();
        SC_Global.gameModel = SC_Global.GameModel.Normal;
        SC_Global.taskLevel = 1;
        SC_Global.taskBulletNum = 8;
        SC_Global.StrengthAll = 10;
        SC_Global.isVideoLock = 1;
        saved?.Invoke();
        Console.SetOut(output);
        output.GetStringBuilder().Clear();
        game = new Game(channel);
        return output.ToString();
    }

    protected string Type(params string[] lines) { return Printed(() => Array.ForEach(lines, game.Type)); }

    protected string Printed(Action action)
    {
        output.GetStringBuilder().Clear();
        action();
        return output.ToString();
    }

    protected string Look(string name) { return Type("look " + name); }

    /// <summary>Aims at the point for a second, shoots, and lets the shot fly for a second.</summary>
    protected string Shoot(float x, float y)
    {
        return Type(FormattableString.Invariant($"mouse {x} {y}"), "tap Player HandleAimingInput true", "wait 1", "tap Player Shoot", "wait 1");
    }

    protected string KillEnemy() { return Shoot(10, 5); }

    protected void Open(string chapters, int level)
    {
        Type("tap UIMenuManager Open" + chapters, "tap LevelButton" + level + " PlayLevel");
    }

    protected static void Saved(string key, int value) { PlayerPrefs.SetInt(key, value); }

    /// <summary>Stamina saved as the game closed seconds ago, with the seconds then left to the next point.</summary>
    protected static void Stamina(int points, int secondsAway = 0, int leftToNext = 899)
    {
        // The time is saved in whole seconds: start early in a second, so that the launch counts the seconds given.
        if (DateTime.Now.Millisecond > 300)
        {
            Thread.Sleep(1000 - DateTime.Now.Millisecond);
        }
        Saved("StrengthCurrent", points);
        PlayerPrefs.SetString("lastTimeInGame", DateTime.Now.AddSeconds(-secondsAway).ToString("yyyy-MM-dd HH:mm:ss"));
        PlayerPrefs.SetInt("lastTimeRemainingEnergy", leftToNext);
    }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    public void Dispose() { Console.SetOut(console); }
}
