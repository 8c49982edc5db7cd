// Stand-in for AppMetrica (Yandex's analytics SDK): the analytics server is out of reach, so each event is written to the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();
    static readonly JsonSerializerOptions json = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
    };

    public void ReportEvent(string message) => Debug.Log("AppMetrica event: " + message);

    public void ReportEvent(string message, Hashtable parameters) =>
        Debug.Log("AppMetrica event: " + message + (parameters == null ? "" : JsonSerializer.Serialize(Plain(parameters), json)));

    // Tables (nested too) become key-sorted objects, since Hashtable order differs between runs.
    static object Plain(object v)
    {
        if (!(v is IDictionary d)) return v;
        var o = new SortedDictionary<string, object>(StringComparer.Ordinal);
        foreach (DictionaryEntry e in d) o[e.Key.ToString()] = Plain(e.Value);
        return o;
    }
}
