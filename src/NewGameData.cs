/*
 * Holds the starting heroes and new-game options behind a static Instance set in Awake. On Start
 * it gives every starting hero face ID 1 and replaces the first hero's first description line with
 * its loading text. ReplaceString pairs an old text with its replacement.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class NewGameData : MonoBehaviour
{
    public List<HeroData> StartHero;

    public bool StartAnimPlayed;

    public int gameDifficulty;

    public bool normalStart;

    public bool hardMode;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < StartHero.Count; i++)
        {
            StartHero[i].SetHeroFaceID(1);
        }

        StartHero[0].baseLifeDescribe.describeList[0].describe[0] = ReGameDataController.Instance.GetLoadingText(StartHero[0].name).describe;
    }

    private static NewGameData _instance;

    public static NewGameData Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }
}

/// <summary>
/// 替代的文字
/// </summary>
[System.Serializable]
public class ReplaceString
{
    public string oldString;
    public string newString;

    public ReplaceString(string oldText, string newText)
    {
        this.oldString = oldText;
        this.newString = newText;
    }
}
