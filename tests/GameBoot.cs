using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game's data as the first scene would, for the tests: a fresh engine loop, a save folder of
/// the test's own, and ReGameDataController with its scene data, run until its tables are loaded.
/// </summary>
public static class GameBoot
{
    public static string DataPath { get; private set; }

    /// <summary>What the engine logged as an error or an exception since Boot: a job's test fails on it.</summary>
    public static readonly System.Collections.Generic.List<string> Errors = new System.Collections.Generic.List<string>();
    static bool listening;

    public static ReGameDataController Boot()
    {
        EngineLoop.Reset();
        Errors.Clear();
        if (!listening)
        {
            listening = true;
            Application.logMessageReceived += (text, trace, type) => { if (type == LogType.Exception || type == LogType.Error) Errors.Add(text + "\n" + trace); };
        }
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        ReGameDataController.playerPrefData = new RePlayerPrefData();
        LTLocalization.mInstance = null;
        UnityEngine.Random.InitState(1);
        var data = Add<ReGameDataController>();
        EngineLoop.Frame();
        return data;
    }

    /// <summary>A new GameObject with the component T, given its scene data as the scene would.</summary>
    public static T Add<T>() where T : Component
    {
        return EngineLoop.AddSceneComponent<T>(new GameObject(typeof(T).Name));
    }

    /// <summary>The component, switched off: its Start and Update, which drive the scene's art, don't run.</summary>
    public static T Off<T>(T c) where T : MonoBehaviour { c.enabled = false; return c; }

    /// <summary>An inactive object of that name: a closed panel or a prefab.</summary>
    public static GameObject Hidden(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>PopInfoManager with what AddInfoTab uses: a list with a grid and a tab (fade, InfoPic, InfoLabel).</summary>
    public static PopInfoManager AddPopInfo()
    {
        var pop = Add<PopInfoManager>();
        pop.infoList = new GameObject("InfoList");
        pop.infoList.AddComponent<UIGrid>();
        pop.infoTabPrefab = new GameObject("InfoTab");
        pop.infoTabPrefab.AddComponent<TweenAlpha>();
        new GameObject("InfoPic").AddComponent<UISprite>().transform.parent = pop.infoTabPrefab.transform;
        new GameObject("InfoLabel").AddComponent<UILabel>().transform.parent = pop.infoTabPrefab.transform;
        return pop;
    }

    /// <summary>The object at the '/' path under parent (made where missing), with the given components: what code finds by name.</summary>
    public static GameObject Child(GameObject parent, string path, params Type[] components)
    {
        Transform t = parent.transform;
        foreach (string name in path.Split('/'))
        {
            Transform next = t.Find(name);
            if (next == null)
            {
                next = new GameObject(name).transform;
                next.parent = t;
            }
            t = next;
        }
        foreach (Type c in components)
            if (t.GetComponent(c) == null) t.gameObject.AddComponent(c);
        return t.gameObject;
    }
}
