/*
 * Wraps AppMetrica event reporting behind static methods. Each method logs through MyDebug, then
 * calls AppMetrica.Instance.ReportEvent. The three-argument overload can also suppress repeats.
 * FirstLaunch keys are stored in PlayerPrefs, so they survive restarts. OnGame keys are kept in
 * listKey on a lazily created singleton, so they last only for the current run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MyAppMetrica
{

    private static MyAppMetrica _instance;
    public List<string> listKey = new List<string>();

    /// <summary>
    /// The instance is created on first access. Its only state is listKey, which OnGame
    /// deduplication uses.
    /// </summary>
    public static MyAppMetrica instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MyAppMetrica();
            }
            return _instance;
        }
    }

    public static void LogEvent(string eventCategory)
    {
        MyDebug.Log("LogEvent: " + eventCategory);
        AppMetrica.Instance.ReportEvent(eventCategory);
    }

    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, string eventSubLabel)
    {
        // The parameters are nested as {eventAction: {eventLabel: eventSubLabel}}.
        Hashtable labelParameters = new Hashtable();
        labelParameters.Add(eventLabel, eventSubLabel);
        MyDebug.Log("LogEvent: " + eventCategory + " " + eventAction + " " + eventLabel);
        Hashtable parameters = new Hashtable();
        parameters.Add(eventAction, labelParameters);
        AppMetrica.Instance.ReportEvent(eventCategory, parameters);
    }

    public static void LogEvent(string eventCategory, string eventAction, string eventLabel, EnumAppMetricaType type = EnumAppMetricaType.Always)
    {
        // The key concatenates the parts without a separator. For example, ("ab","c","d") and
        // ("a","bc","d") both give "abcd" and therefore deduplicate each other.
        string key = eventCategory + eventAction + eventLabel;
        if (!ShouldReport(key, type))
            return;

        MyDebug.Log("LogEvent: " + key);
        Hashtable parameters = new Hashtable();
        // The parameters are flat: {eventAction: eventLabel}.
        parameters.Add(eventAction, eventLabel);
        AppMetrica.Instance.ReportEvent(eventCategory, parameters);
    }

    private static bool ShouldReport(string key, EnumAppMetricaType type)
    {
        // Always, and any other type, falls through to return true.
        switch (type)
        {
            case EnumAppMetricaType.FirstLaunch:
                // The first call stores the flag and reports. Later calls, even after a restart,
                // return false.
                if (GetEventStatus(key) == false)
                {
                    SetEventStatus(key, true);
                }
                else
                    return false;
                break;
            case EnumAppMetricaType.OnGame:
                // The first call in a run records the key and reports. Repeats in the same run are
                // suppressed.
                if (!instance.listKey.Contains(key))
                {
                    instance.listKey.Add(key);
                }
                else
                    return false;
                break;
        }
        return true;
    }

    private static bool GetEventStatus(string name)
    {
        // A missing key reads as 0, meaning not reported yet.
        return PlayerPrefs.GetInt(name, 0) != 0;
    }

    private static void SetEventStatus(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
        // Saving immediately writes the flag to disk instead of waiting for a normal quit.
        PlayerPrefs.Save();
    }
}
