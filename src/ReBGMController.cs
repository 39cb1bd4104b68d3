/*
 * Drives background music, area ambience and night insect sounds. Awake stores the singleton and
 * files each AllBGM entry into the base, music, fight and boss lists by its flags, so one entry
 * can sit in several lists; Start then plays a first track and the area sound. Every frame Update
 * reads the world hour, fight state, player point and plot UI. It eases the ambience volume and
 * runs the music through a priority chain: muted, plot track, switching into fight music, steady
 * play with a new track when a clip ends, and switching back out of fight music. SetBgm and
 * SetPlotBgm let other code pick tracks, and GetRandomBGM makes weighted picks limited to the
 * player's area.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AudioClipPrefab
{
    public int id;
    public string audioClip;
    public float volume;
    public bool ImportantBGM;
    public bool OldBGM;
    public bool CampBGM;
    public bool BaseBGM;
    public bool MusicBGM;
    public bool FightBGM;
    public bool BossBGM;
    /// <summary>
    /// Indexed by the player's areaType; an empty array lets the track play in any area, as
    /// GetRandomBGM checks.
    /// </summary>
    public bool[] availableAreaType;
}

public class ReBGMController : MonoBehaviour
{

    public AudioSource gameBGM;
    public AudioSource environmentSound;
    public AudioSource insectSound;
    public AudioClip[] insectClip;
    /// <summary>
    /// Counts down only during night hours; because it starts at 0, the first night frame plays an
    /// insect sound at once.
    /// </summary>
    private float nextInsectSoundTime;
    public List<AudioClipPrefab> baseBGM;
    public List<AudioClipPrefab> musicBGM;
    public List<AudioClipPrefab> fightBGM;
    public List<AudioClipPrefab> bossBGM;
    public List<AudioClipPrefab> AllBGM;

    private bool fightBGMStarted;
    public AudioClipPrefab nowBgm;
    public AudioClipPrefab plotBgm;
    public bool noBgm;
    public AudioClip warFareSoundClip;
    public AudioClip[] environmentSoundClips;
    private static ReBGMController _instance;
    public static ReBGMController Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        // The four category lists must already exist, and entries are appended, so an entry with
        // several flags is added to each matching list.
        for(int i = 0; i < AllBGM.Count; i++)
        {
            if(AllBGM[i].BaseBGM)
            {
                baseBGM.Add(AllBGM[i]);
            }
            if (AllBGM[i].MusicBGM)
            {
                musicBGM.Add(AllBGM[i]);
            }
            if (AllBGM[i].FightBGM)
            {
                fightBGM.Add(AllBGM[i]);
            }
            if (AllBGM[i].BossBGM)
            {
                bossBGM.Add(AllBGM[i]);
            }
        }
    }

    // Use this for initialization
    void Start ()
    {
        plotBgm = null;
        nowBgm = Random.Range(0, 1) == 0 ? GetRandomBGM(baseBGM) : GetRandomBGM(musicBGM);
        gameBGM.clip = Resources.Load("Sound/BGM/" + nowBgm.audioClip) as AudioClip;
        gameBGM.Play();
        ResetEnvironmentSound();
    }

    AudioClip GetEnvironmentSoundClip()
    {
        // Point id 1 gets its own clip; every other point uses the clip at its areaType index, so
        // environmentSoundClips needs an entry for each area type in use.
        if (ReGameController.Instance.worldData.playerPointID == 1)
            return warFareSoundClip;
        return environmentSoundClips[ReGameController.Instance.worldData.playerPoint.areaType];
    }

    void ResetEnvironmentSound()
    {
        environmentSound.clip = GetEnvironmentSoundClip();
        environmentSound.Play();
    }

    // Update is called once per frame
    void Update ()
    {
        // Night means hour 19 or later, or hour 5 or earlier.
        if(ReGameController.Instance.worldData.hour >= 19 || ReGameController.Instance.worldData.hour <= 5)
        {
            nextInsectSoundTime -= Time.deltaTime;
            if(nextInsectSoundTime <= 0)
            {
                // The next insect sound comes in 7 to 18 seconds, with a random clip from
                // insectClip.
                nextInsectSoundTime = Random.Range(7f, 18f);
                insectSound.clip = insectClip[Random.Range(0, insectClip.Length)];
                insectSound.Play();
            }
        }

        bool FightBGM = false;
        bool BossBGM = false;
        // A ground fight asks for fight music, or boss music when the enemy army's bossLv is 2 or
        // more; a car fight, checked second, always asks for boss music.
        if (FightController.Instance != null && FightController.Instance.fightState != FightState.notFighting)
        {
            FightBGM = true;
            BossBGM = FightController.Instance.EnemyArmy.bossLv >= 2;
        }
        if(CarFightController.Instance != null && CarFightController.Instance.carFightState != FightState.notFighting)
        {
            FightBGM = true;
            BossBGM = true;
        }

        if(ReGameController.Instance.worldData.playerPoint != null)
        {
            // When the clip already matches the area, volume eases toward 0.5 indoors or 1
            // outdoors at 0.5 per second and snaps to the target within 0.05, so it stops bobbing
            // around it. For example, rising from 0.2 toward 1 takes about 1.5 seconds.
            if(environmentSound.clip == GetEnvironmentSoundClip())
            {
                float targetVol = LocalEventController.Instance.isIndoor ? 0.5f : 1f;
                if (environmentSound.volume < targetVol - 0.05f)
                    environmentSound.volume += 0.5f * RealTime.deltaTime;
                else if(environmentSound.volume > targetVol + 0.05f)
                    environmentSound.volume -= 0.5f * RealTime.deltaTime;
                else
                    environmentSound.volume = targetVol;
            }
            else
            {
                // When the area has changed, the old clip fades out first, and clips swap only
                // once volume reaches 0, so the new sound never cuts in at full volume.
                if (environmentSound.volume > 0)
                    environmentSound.volume -= 0.5f * RealTime.deltaTime;
                else
                    ResetEnvironmentSound();
            }
        }
        else
        {
            // With no player point, the ambience keeps fading down.
            environmentSound.volume -= 0.5f * RealTime.deltaTime;
        }

        // Mute has top priority and only fades; no track is changed while noBgm is set.
        if (noBgm)
        {
            if (gameBGM.volume > 0)
                gameBGM.volume -= 0.15f * RealTime.deltaTime;
        }
        else
        {
            // Plot music applies while the plot UI is active and a plot track is set. The current
            // track fades to 0 at 0.3 per second, then the plot track starts looped from the
            // beginning; once it is current, volume eases toward the plot track's own volume.
            if (PlotController.Instance.plotUI.activeInHierarchy && plotBgm != null)
            {
                if(nowBgm != plotBgm)
                {
                    if (gameBGM.volume > 0)
                        gameBGM.volume -= RealTime.deltaTime * 0.3f;
                    else
                    {
                        nowBgm = plotBgm;
                        gameBGM.clip = Resources.Load("Sound/BGM/" + nowBgm.audioClip) as AudioClip;
                        gameBGM.loop = true;
                        gameBGM.time = 0f;
                        gameBGM.Play();
                    }
                }
                else
                {
                    // Volume rises while below the target and falls only above target + 0.01, so a
                    // small band above the target counts as settled.
                    if (gameBGM.volume < plotBgm.volume)
                        gameBGM.volume += RealTime.deltaTime * 0.15f;
                    else if (gameBGM.volume > plotBgm.volume + 0.01f)
                        gameBGM.volume -= RealTime.deltaTime * 0.15f;
                }
                
            }
            else if (FightBGM && !fightBGM.Contains(nowBgm) && !bossBGM.Contains(nowBgm))
            {
                if (gameBGM.volume > 0)
                    gameBGM.volume -= RealTime.deltaTime * 0.2f;
                else
                {
                    nowBgm = BossBGM ? GetRandomBGM(bossBGM) : GetRandomBGM(fightBGM);
                    gameBGM.clip = Resources.Load("Sound/BGM/" + nowBgm.audioClip) as AudioClip;
                    gameBGM.loop = false;
                    gameBGM.time = 0f;
                    gameBGM.Play();
                }
            }
            else if (FightBGM || (!fightBGM.Contains(nowBgm) && !bossBGM.Contains(nowBgm)))
            {
                if (gameBGM.volume < nowBgm.volume)
                    gameBGM.volume += RealTime.deltaTime * 0.15f;
                else if (gameBGM.volume > nowBgm.volume + 0.01f)
                    gameBGM.volume -= RealTime.deltaTime * 0.15f;
                else if (!gameBGM.isPlaying && Time.timeScale != 0)
                {
                    // In a fight the next track is another fight or boss track; outside fights the
                    // rotation alternates, so after a track in musicBGM the next comes from
                    // baseBGM, otherwise from musicBGM.
                    if(FightBGM)
                        nowBgm = BossBGM ? GetRandomBGM(bossBGM) : GetRandomBGM(fightBGM);
                    else
                        nowBgm = musicBGM.Contains(nowBgm) ? GetRandomBGM(baseBGM) : GetRandomBGM(musicBGM) ;

                    gameBGM.clip = Resources.Load("Sound/BGM/" + nowBgm.audioClip) as AudioClip;
                    gameBGM.loop = false;
                    gameBGM.time = 0f;
                    gameBGM.Play();
                }
            } 
            else
            {
                // The fight is over but a fight or boss track is still current: it fades out at
                // 0.1 per second, then base or music is picked with even odds, since
                // Random.Range(0, 2) returns 0 or 1.
                if (gameBGM.volume > 0)
                    gameBGM.volume -= RealTime.deltaTime * 0.1f;
                else
                {
                    nowBgm = Random.Range(0, 2) == 0 ? GetRandomBGM(baseBGM) : GetRandomBGM(musicBGM) ;

                    gameBGM.clip = Resources.Load("Sound/BGM/" + nowBgm.audioClip) as AudioClip;
                    gameBGM.loop = false;
                    gameBGM.time = 0f;
                    gameBGM.Play();
                }
            }
        }
    }

    /// <summary>
    /// The shorter overloads start at time 0 and volume 0.
    /// </summary>
    public void SetBgm(int id)
    {
        SetBgm(id, 0, 0);
    }

    public void SetBgm(int id, float startTime)
    {
        SetBgm(id, startTime, 0);
    }

    /// <summary>
    /// Switches at once with no fade, looking the track up by its position in AllBGM rather than
    /// its id field; volume starts at startVolume and Update adjusts it from there. time is set
    /// after Play so playback begins at startTime.
    /// </summary>
    public void SetBgm(int id, float startTime, float startVolume)
    {
        nowBgm = AllBGM[id];
        gameBGM.clip = Resources.Load("Sound/BGM/" + nowBgm.audioClip) as AudioClip;
        gameBGM.loop = false;
        gameBGM.volume = startVolume;
        gameBGM.Play();
        gameBGM.time = startTime;
    }

    /// <summary>
    /// -1 clears the plot track and turns looping off, so the looped plot clip can end and Update's
    /// normal rotation picks the next track; other ids are positions in AllBGM.
    /// </summary>
    public void SetPlotBgm(int id)
    {
        if(id == -1)
        {
            plotBgm = null;
            gameBGM.loop = false;
        }
        else
            plotBgm = AllBGM[id];
    }

    public void StopNowBgm()
    {
        gameBGM.Stop();
    }

    /// <summary>
    /// Weighted pick from BGMList among tracks allowed in the player's current area or in every
    /// area; with no player point, only entries with an empty availableAreaType qualify. Each entry
    /// enters the pool 2 times, OldBGM 1 time, ImportantBGM 8 times, and OldBGM wins if both are
    /// set. For example one old, one normal and one important track give a pool of 11, so the
    /// important one comes up 8 times in 11. At least one entry must qualify, otherwise the pool is
    /// empty and indexing it throws.
    /// </summary>
    public AudioClipPrefab GetRandomBGM(List<AudioClipPrefab> BGMList)
    {
        var AreaBGM = new List<int>();
        for (int i = 0; i < BGMList.Count; i++)
        {
            if (BGMList[i].availableAreaType.Length == 0 ||
                (ReGameController.Instance.worldData.playerPoint != null && BGMList[i].availableAreaType[ReGameController.Instance.worldData.playerPoint.areaType]))
            {
                var rand = 2;
                if (BGMList[i].OldBGM)
                    rand -= 1;
                else if (BGMList[i].ImportantBGM)
                    rand += 6;
                for (int j = 0; j < rand; j++)
                {
                    AreaBGM.Add(i);
                }
            }
        }
        return BGMList[AreaBGM[Random.Range(0, AreaBGM.Count)]];
    }
}
