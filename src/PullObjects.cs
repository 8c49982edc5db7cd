using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool keyed by object name; new objects come from MyLoad.gameObject(name).
/// </summary>
public static class PullObjects
{
    private static readonly Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// Always inactive; the caller activates it. Null when there is no such prefab.
    /// </summary>
    public static GameObject Get(string name)
    {
        List<GameObject> list;
        if (pool.TryGetValue(name, out list))
        {
            // Destroyed objects are forgotten; active ones are still in use and stay.
            list.RemoveAll(go => go == null);
            var free = list.Find(go => !go.activeSelf);
            if (free != null)
            {
                list.Remove(free);
                return free;
            }
        }

        var prefab = MyLoad.gameObject(name);
        if (prefab == null)
        {
            return null;
        }
        var obj = Object.Instantiate(prefab);
        obj.name = name;
        obj.SetActive(false);
        return obj;
    }

    public static void Return(GameObject go)
    {
        Return(go, true);
    }

    public static void Return(GameObject go, bool deactivate)
    {
        if (go == null)
        {
            return;
        }
        go.transform.SetParent(null);
        if (deactivate)
        {
            go.SetActive(false);
        }

        List<GameObject> list;
        if (!pool.TryGetValue(go.name, out list))
        {
            list = new List<GameObject>();
            pool.Add(go.name, list);
        }
        if (!list.Contains(go))
        {
            list.Add(go);
        }
    }
}
