using System;
using System.Collections.Concurrent;
using UnityEngine;

/// <summary>
/// Actions queued from any thread run in this behaviour's Update, on the main thread.
/// </summary>
public class DoOnMainThread : MonoBehaviour
{
    private static readonly ConcurrentQueue<Action> actions = new ConcurrentQueue<Action>();

    public static void AddAction(Action action)
    {
        actions.Enqueue(action);
    }

    private void Update()
    {
        Action action;
        while (actions.TryDequeue(out action))
        {
            action();
        }
    }
}
