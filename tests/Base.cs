// Shared base: every test starts at the menu of a fresh engine, the scripts' static state cleared.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Control.GameController = null;
        Control.rulecontrol = Control.girocontrol = Control.arrowcontrol = false;
        UI.button = null;
        UI.butt = 0;
        Commands.Quit = false;
        Scenes.Register();
        Host.LoadScene("menu");
        Host.Frame();
    }

    /// <summary>Runs the commands in order; returns the last one's output.</summary>
    protected static string Do(params string[] cmds)
    {
        string r = "";
        foreach (var c in cmds) r = Commands.Run(c);
        return r;
    }

    /// <summary>Reopens the menu with levels 1..ended won (the menu reads progress at its Start).</summary>
    protected static void Menu(int ended)
    {
        PlayerPrefs.SetInt("LevelEnded", ended);
        Host.LoadScene("menu");
        Host.Frame();
    }

    /// <summary>Plays level n from the menu. currmiss picks the story mission; 6 (all won) shows none.</summary>
    protected static void Level(int n, int currmiss = 6)
    {
        PlayerPrefs.SetInt("currmiss", currmiss);
        if (n > 1 && n < 15) Menu(n - 1);
        Do("press play", "press level " + n, "wait 2");
    }

    protected static void EnterCar(string car = "car") => Do("move player to " + car, "wait 3", "press car", "wait 2");

    /// <summary>Waits to the next HUD refresh (every 20th frame).</summary>
    protected static void Refresh() => Do("wait " + (20 - Time.frameCount % 20));

    /// <summary>The text after "key: " in the show output.</summary>
    protected static string Show(string key) =>
        Do("show").Split('\n').Where(l => l.StartsWith(key + ": ")).Select(l => l.Substring(key.Length + 2)).FirstOrDefault();

    protected static string Panels => Show("panels");
    protected static PlayerController PC => Object.FindObjectOfType<PlayerController>();
    protected static Control Ctl => Control.GameController;
    protected static GameController GC => Object.FindObjectOfType<GameController>();
    protected static WeaponController WC => Object.FindObjectOfType<WeaponController>();
    protected static GameObject Obj(string name) => Commands.Find(name);
    protected static Vector3 Pos(string name) => Obj(name).transform.position;
    protected static BotController[] Cops => Object.FindObjectsOfType<BotController>();
    protected static int People => Object.FindObjectsOfType<Ai_Man>().Length;

    /// <summary>Drops every pursuit bot's health to 0 (it dies in its next Update).</summary>
    protected static void KillCops(int n = 99)
    {
        foreach (var b in Cops.Take(n)) b.GetComponent<Player>().health = 0;
        Do("wait 2");
    }

    protected static void Near(Vector3 want, Vector3 got, float tol = 0.05f) =>
        Assert.True(Vector3.Distance(want, got) <= tol, "want " + want + " got " + got);
}
