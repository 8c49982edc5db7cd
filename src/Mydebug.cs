/*
 * Logs messages and errors only when BuildSettings.isDebug is set, and hands each Debug call to
 * DoOnMainThread.AddAction instead of logging at once.
 */
using UnityEngine;

public class MyDebug
{
    public static void Log(string str)
    {
        if(BuildSettings.isDebug)
        DoOnMainThread.AddAction(() =>
        {
            Debug.Log(str);
        });
    }
    public static void LogError(string str)
    {
        if (BuildSettings.isDebug)
            DoOnMainThread.AddAction(() =>
            {
                Debug.LogError(str);
            });
    }
}
