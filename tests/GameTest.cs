using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Linq;
using System.Reflection;
using StubEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one world for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the game as the start program joins it: the game's statics back at
/// their first values, an empty world, WelcomeScene loaded; what the game prints is kept in Log.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Log = new StringWriter();

    static List<KeyValuePair<FieldInfo, object>> firstValues;

    protected GameTest()
    {
        if (firstValues == null)
        {
            firstValues = new List<KeyValuePair<FieldInfo, object>>();
            foreach (Type type in typeof(MainPlay).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!field.IsLiteral && !field.IsInitOnly) firstValues.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
        foreach (KeyValuePair<FieldInfo, object> first in firstValues)
        {
            bool list = first.Value is System.Collections.IList && !(first.Value is Array);
            first.Key.SetValue(null, list ? Activator.CreateInstance(first.Value.GetType()) : first.Value);
        }
        Console.SetOut(Log);
        Scenes.Start();
    }

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.Empty(World.Errors);
    }

    protected static void Wait(float seconds) { World.Run(seconds); }
    protected static void Frames(int count) { for (int i = 0; i < count; i++) World.Step(); }
    protected static GameObject Find(string path, int n = 1) { return World.Find(path, n); }
    protected static void Click(string path, int n = 1)
    {
        GameObject target = Find(path, n);
        Assert.True(target != null, "no active " + path);
        World.Click(target);
    }
    protected static int Count(string path)
    {
        int n = 0;
        while (Find(path, n + 1) != null) n++;
        return n;
    }
    protected static string Text(string path) { return Find(path).GetComponent<Text>().text; }
    protected static string Label(string path) { return Find(path).GetComponent<UILabel>().text; }
    protected static string SpriteOf(string path) { return Find(path).GetComponent<Image>().sprite?.name; }
    protected static string TextureOf(string path) { return Find(path).GetComponent<UITexture>().mainTexture?.name; }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static bool Reported(string call) { return SdkLog.Calls.Any(c => c.StartsWith(call)); }
    protected static MainPlay Main { get { return MainPlay.GetInstance(); } }

    /// <summary>The play scene at a level, past the tutorial unless it is asked for.</summary>
    protected static void PlayLevel(int level, bool tutorial = false)
    {
        if (!tutorial) PlayerPrefs.SetInt("IsGuiding", 1);
        LevelBean.CurrentLevel = level;
        SceneManager.LoadScene("MainPlayScene");
        Frames(2);
    }
    /// <summary>Taps at these frames, counted from the first frame after PlayLevel.</summary>
    protected static void TapAt(params int[] frames)
    {
        for (int f = 0; f <= frames.Max(); f++)
        {
            if (frames.Contains(f)) World.Tap(); else World.Step();
        }
    }
    /// <summary>The new-skin popup that shows this skin, if one is open.</summary>
    protected static GameObject Popup(int skin)
    {
        for (int n = 1; Find("ads_pop_new_skin(Clone)", n) != null; n++)
        {
            GameObject pop = Find("ads_pop_new_skin(Clone)", n);
            if (pop.transform.Find("ball_hot1").GetComponent<Image>().sprite.name == "skin/" + skin + "-1") return pop;
        }
        return null;
    }
    protected static void ClickChild(GameObject parent, string child) { World.Click(parent.transform.Find(child).gameObject); }
}
