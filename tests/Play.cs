using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new app process would, on the scene the example builds, and plays it as
/// a player does: through the example's commands, in frames at the engine's fixed step.
/// </summary>
public static class Play
{
    static readonly string mPrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");

    /// <summary>What the game and the stand-ins printed since the start.</summary>
    public static StringWriter Log;

    /// <summary>
    /// A start of the app: the statics as a new process has them (Unity's domain reload), the
    /// locale and the PlayerPrefs file set, the scene built, and 3 s run to reach the main menu.
    /// </summary>
    public static void Start(string tLocale = "en_US.UTF-8", bool tIsNewInstall = true, int tSeed = 1, float tWaitSeconds = 3f)
    {
        if (tIsNewInstall)
        {
            File.Delete(mPrefsPath);
        }
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", mPrefsPath);
        Environment.SetEnvironmentVariable("LC_ALL", tLocale);
        Reload();
        UnityEngine.Random.InitState(tSeed);
        SceneBuilder.Build();
        Wait(tWaitSeconds);
    }

    /// <summary>A new process with nothing loaded yet; what it prints goes to Log.</summary>
    public static void Reload()
    {
        foreach (Type tType in new[] { typeof(GameObject), typeof(GameManager), typeof(SceneBuilder) })
        {
            Reload(tType.Assembly);
        }
        Log = new StringWriter();
        Console.SetOut(Log);
    }

    public static void Do(string tCommand) => Program.Execute(tCommand);
    public static void Wait(float tSeconds) => Engine.Run(tSeconds);

    public static string Said => Log.ToString();
    public static bool IsOpen<T>() where T : UIWindow => UIWindowManager.GetInstance<T>().mIsOpen == true;
    public static Flight_User Player => GameManager.mPlayerData;

    /// <summary>Starts a match with the selected plane and lets it begin.</summary>
    public static void StartMatch()
    {
        Do("click Btn_GameStart");
        Wait(1f);
    }

    /// <summary>Shoots the player's plane down with a ram of a computer plane, once its spawn shield is gone, and waits for the window it opens.</summary>
    public static void ShootDownPlayer()
    {
        Wait(2f);
        Player.HitCrashDamage(100000, GameManager.mUserList.Find(tFlight => tFlight != Player));
        Wait(0.2f);
    }

    /// <summary>Destroys score objects with the player's shots until the plane reaches the level.</summary>
    public static void LevelUpPlayer(int tLevel)
    {
        foreach (ScoreObjectControl tObject in Resources.FindObjectsOfTypeAll<ScoreObjectControl>())
        {
            if (Player.mFlight_Level >= tLevel)
            {
                break;
            }
            tObject.HitDamage(1000, 0, Player);
        }
    }

    static void Reload(Assembly tAssembly)
    {
        var tConstructed = new HashSet<Type>();
        foreach (Type tType in tAssembly.GetTypes())
        {
            if (tType.ContainsGenericParameters)
            {
                continue;
            }
            Reset(tType);
            for (Type tBase = tType.BaseType; tBase != null; tBase = tBase.BaseType)
            {
                if (tBase.IsConstructedGenericType && tConstructed.Add(tBase))
                {
                    Reset(tBase);
                }
            }
        }
    }

    static unsafe void Reset(Type tType)
    {
        foreach (FieldInfo tField in tType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        {
            if (!tField.IsLiteral && !tField.IsInitOnly)
            {
                tField.SetValue(null, tField.FieldType.IsValueType ? Activator.CreateInstance(tField.FieldType) : null);
            }
        }
        ConstructorInfo tInitializer = tType.TypeInitializer;
        if (tInitializer != null)
        {
            ((delegate*<void>)tInitializer.MethodHandle.GetFunctionPointer())();
        }
    }
}
