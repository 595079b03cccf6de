// A plain stand-in for the Wwise sound engine: it prints and records calls. Not the maker's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>Prints the sound calls and keeps them for checks.</summary>
public static class AkSoundEngine
{
    /// <summary>Posted events with the name of their object, in order.</summary>
    public static readonly List<(string Event, string Object)> Posted = new List<(string Event, string Object)>();

    /// <summary>The last value set for each game parameter.</summary>
    public static readonly Dictionary<string, float> RTPCValues = new Dictionary<string, float>();

    /// <summary>Prints and records the event; returns a playing id (its 1-based post number).</summary>
    public static uint PostEvent(string eventName, GameObject gameObject)
    {
        string name = gameObject != null ? gameObject.name : "null";
        Console.WriteLine("AkSoundEngine.PostEvent " + eventName + " on " + name);
        Posted.Add((eventName, name));
        return (uint)Posted.Count;
    }

    public static void SetRTPCValue(string name, float value)
    {
        Console.WriteLine("AkSoundEngine.SetRTPCValue " + name + " = " + value.ToString(CultureInfo.InvariantCulture));
        RTPCValues[name] = value;
    }

    internal static void Clear()
    {
        Posted.Clear();
        RTPCValues.Clear();
    }
}
