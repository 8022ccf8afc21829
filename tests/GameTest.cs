using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty world at the start of time, with empty PlayerPrefs in a
/// temporary folder; it fails where a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid());

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_DIR", prefs);
        Restart();
    }

    public virtual void Dispose()
    {
        Exception[] errors = Engine.Errors.ToArray();
        Engine.Reset();
        if (Directory.Exists(prefs)) Directory.Delete(prefs, true);
        Assert.Empty(errors);
    }

    protected static GameManager Game { get { return SingletonForScripts<GameManager>.Instance; } }

    protected static void Run(float seconds)
    {
        Engine.Run(seconds);
    }

    /// <summary>The active object of that name, or of that name with "(Clone)".</summary>
    protected static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(go => go.activeInHierarchy && (go.name == name || go.name == name + "(Clone)"));
    }

    protected static T Find<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static GameObject Player { get { return GameObject.FindWithTag("Player"); } }

    protected static void LoadScene(int index)
    {
        SceneManager.LoadScene(index);
        Run(Engine.FrameTime);
    }

    /// <summary>Scene 1 in the given mode, with the pet chosen, two seconds after it loaded.</summary>
    protected static void StartGame(GameManager.GameMode mode, int careerLevel = 0)
    {
        Game.CurrentModeSelected = mode;
        Game.CurrentCareerLevel = careerLevel;
        LoadScene(1);
        Run(2f);
    }

    /// <summary>A restart of the program: what is saved stays, the rest is read anew.</summary>
    protected static void Restart()
    {
        Engine.Reset();
        GameAssets.Register();
        UserPrefs.Load();
        UserCareerPrefs.Load();
    }
}
