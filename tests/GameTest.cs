// Drives the game through the start's own scene and commands, as a player would.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected const string Play = "tap HomeScene.PlayButtonClicked";
    protected const string Skip = "tap GameScene.OnSkipPressed";
    protected readonly string m_folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    private readonly StringWriter m_log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(m_log);
    }

    public void Dispose()
    {
        if (Directory.Exists(m_folder))
        {
            Directory.Delete(m_folder, true);
        }
    }

    protected static HomeScene Home
    {
        get { return og.SceneMgr.GetScene<HomeScene>(); }
    }

    protected static Vector3 Piece
    {
        get { return og.GameScene.m_player.transform.position; }
    }

    protected string SavedFile
    {
        get { return File.ReadAllText(Path.Combine(m_folder, "GameDb.json")); }
    }

    /// <summary>
    /// Starts the game on the saved GameDb given, if any; returns what it logged.
    /// </summary>
    protected string Start(string saved = null)
    {
        if (saved != null)
        {
            Directory.CreateDirectory(m_folder);
            File.WriteAllText(Path.Combine(m_folder, "GameDb.json"), saved);
        }
        return Run(() => SceneLoader.Load(m_folder));
    }

    protected string Run(params string[] commands)
    {
        return Run(() => Array.ForEach(commands, c => Program.Run(c)));
    }

    protected string Run(Action action)
    {
        int from = m_log.GetStringBuilder().Length;
        action();
        return m_log.ToString().Substring(from);
    }

    /// <summary>
    /// Plays the current level and drags the piece to world (x, y); the finger sits 1.5 units below.
    /// </summary>
    protected string DragTo(float x, float y)
    {
        return Run(Play, "wait 1", "touch 320 318", "wait 0.3", "move " + (320 + 50 * x) + " " + (493 + 50 * y));
    }

    protected static string Saved(int currentLevel, int highscore = 0)
    {
        return "{\"isVirginDb\":false,\"currentLevel\":" + currentLevel + ",\"highscore\":" + highscore + "}";
    }

    protected static bool Hits(GameObject obstacle, float x, float y)
    {
        return obstacle.GetComponentsInChildren<Collider2D>().Any(c => c.OverlapPoint(new Vector2(x, y)));
    }
}
