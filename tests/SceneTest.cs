using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in, PlayerPrefs and the singletons are static: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene: no objects, no stored keys, new singletons, and the log read
/// from here.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest(string level)
    {
        Application.LoadLevel(level);
        PlayerPrefs.DeleteAll();
        Reset(typeof(Singleton<HKMonoDevelopSingleton>), "instance");
        Reset(typeof(HKSingletonClass), "instance");
        Reset(typeof(HKSocial), "<Instance>k__BackingField");
        Reset(typeof(Analytics.MonoSingleton<Analytics.Flurry>), "instance");
        Reset(typeof(FB), "<IsInitialized>k__BackingField");
        FB.AppEvents.logged.Clear();
        OnePF.OpenIAB.PaysForTest = false;
        OnePF.OpenIAB.consumed.Clear();
        Console.SetError(log);
    }

    protected static HKMonoDevelopSingleton Shared => Singleton<HKMonoDevelopSingleton>.Instance;

    static void Reset(Type type, string field) =>
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
}
