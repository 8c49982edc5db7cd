/*
 * Plain records for saved items, requested additions, despawn times, vector storage and music or
 * sound interval entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SavePlayerItems
{
    public int id;
    public int count;
}

public class ResourceAddItem
{
    public int id;
    public int amount;

    /// <summary>
    /// Unlike SavePlayerItems, this type is not serializable and only carries an addition request
    /// in memory.
    /// </summary>
    public ResourceAddItem(int id, int amount)
    {
        this.id = id;
        this.amount = amount;
    }
}

/// <summary>
/// An object gone from the world; time is the game clock moment its manager stored.
/// </summary>
[Serializable]
public class ResourceDespawed
{
    public int id;
    public long time;

    public ResourceDespawed(int id, long time)
    {
        this.id = id;
        this.time = time;
    }
}

[Serializable]
public struct SerializableVector3
{
    public float x;
    public float y;
    public float z;

    /// <summary>
    /// Conversion works both ways implicitly, so a Vector3 can be stored as three plain floats and
    /// read back with the same values.
    /// </summary>
    public static implicit operator Vector3(SerializableVector3 v)
    {
        return new Vector3(v.x, v.y, v.z);
    }

    public static implicit operator SerializableVector3(Vector3 v)
    {
        return new SerializableVector3 { x = v.x, y = v.y, z = v.z };
    }
}

[Serializable]
public class MusicEnterval
{
    public float startTime;
    public List<MyMusic> clips;
    public int selectClip;
    public float interval;
}

[Serializable]
public class SoundEnterval
{
    public float startTime;
    public MySound clip;
    public float interval;
}
