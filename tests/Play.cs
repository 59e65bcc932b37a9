using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the game afresh in this process as the host does: the static state of the scripts and the engine
// stand-in goes back to a new process's, and PlayerPrefs point at a new file holding only the saved values.
public class Play
{
    readonly StringWriter log = new StringWriter();
    readonly Commands commands;

    // Each static field of the scripts and the stand-ins as a new process has it.
    static readonly (FieldInfo field, object value)[] fresh = new[] { typeof(GameManager), typeof(Engine) }
        .SelectMany(a => a.Assembly.GetTypes()).Where(t => !t.IsGenericTypeDefinition && !t.Name.StartsWith("<"))
        .SelectMany(t =>
        {
            RuntimeHelpers.RunClassConstructor(t.TypeHandle);
            return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly);
        })
        .Select(f => (f, f.GetValue(null))).ToArray();

    public Play(params (string key, object value)[] saved)
    {
        foreach (var (field, value) in fresh)
            field.SetValue(null, value is IEnumerable && !(value is Array) && !(value is string) ? Activator.CreateInstance(value.GetType()) : value);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.GetTempFileName());
        foreach (var (key, value) in saved)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        Engine.Output = log.WriteLine;
        commands = Commands.Start();
    }

    // A returning player whose city tutorial is done, with levels up to LevelNo unlocked and sound and music on.
    public static Play Returning(int levelNo = 1, params (string, object)[] more) =>
        new Play(new (string, object)[] { ("LevelNo", levelNo), ("MainButtonsTaturial", 1), ("PickButton", 1), ("SwitchButton", 1),
            ("Sound", 1f), ("Music", 1f), ("RateUS", 1), ("StickPick", 1) }.Concat(more).ToArray());

    public static string[] City(int level) => new[] { "wait 2.1", "click Play", "click City", "click Level" + level, "wait 1.2", "click OK" };

    // Runs the commands and gives what they printed.
    public string Run(params string[] lines)
    {
        int start = log.GetStringBuilder().Length;
        foreach (string line in lines) commands.Run(line);
        return log.ToString().Substring(start);
    }

    // Runs a call of the test's own and gives what it printed.
    public string Do(Action call)
    {
        int start = log.GetStringBuilder().Length;
        call();
        return log.ToString().Substring(start);
    }

    public string Run(string[] first, params string[] then) => Run(first.Concat(then).ToArray());

    public static string Pref(string key) => Engine.Prefs.FirstOrDefault(p => p.StartsWith(key + "="))?.Substring(key.Length + 1);
}
