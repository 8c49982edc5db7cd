// Stand-in for AppMetrica (Yandex's analytics SDK): the analytics server is out of reach, so each event is written to the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public class AppMetrica
{
    public static AppMetrica Instance { get; } = new AppMetrica();
    static readonly JsonSerializerOptions json = new JsonSerializerOptions
    {
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
    };

    public void ReportEvent(string message) => Debug.Log("AppMetrica event: " + message);

    public void ReportEvent(string message, Hashtable parameters) =>
        Debug.Log("AppMetrica event: " + message + (parameters == null ? "" : JsonSerializer.Serialize(Plain(parameters), json)));

    // Tables (nested too) become key-sorted objects, since Hashtable order differs between runs; lists become arrays.
    static object Plain(object v)
    {
        if (v == null || v is string || v is bool || v is decimal || v.GetType().IsPrimitive) return v;
        if (v is IDictionary d)
        {
            var o = new SortedDictionary<string, object>(StringComparer.Ordinal);
            foreach (DictionaryEntry e in d) o[e.Key.ToString()] = Plain(e.Value);
            return o;
        }
        if (v is IEnumerable list)
        {
            var a = new List<object>();
            foreach (var x in list) a.Add(Plain(x));
            return a;
        }
        return v.ToString();
    }
}
