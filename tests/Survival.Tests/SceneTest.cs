using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new session on the engine stand-in: empty PlayerPrefs (a file of this run's own), and the scene's
/// game manager, which makes the player. Objects are wired before the first frame, as the editor would.
/// </summary>
public abstract class SceneTest : IDisposable
{
    static SceneTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "survival-prefs-" + Guid.NewGuid().ToString("N") + ".json"));
    }

    readonly List<Action> unlisten = new List<Action>();
    protected readonly List<GameEvent> raised = new List<GameEvent>();

    protected SceneTest()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Add<MyGameManager>("GameManager");
    }

    protected static T Add<T>(string name, Component parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent) go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>Records every event of type T raised on the game's event bus.</summary>
    protected void Listen<T>() where T : GameEvent
    {
        Action<T> listener = e => raised.Add(e);
        Events.instance.AddListener(listener);
        unlisten.Add(() => Events.instance.RemoveListener(listener));
    }

    public void Dispose()
    {
        unlisten.ForEach(a => a());
        Host.Reset();
    }
}
