/*
 * Holds the current weather and changes it over time. Weather is an inspector-configured entry,
 * and index 0 is the default that ResetNowWeather and ReturnClearWeather return to. Update adds
 * elapsed time and shows or hides the current prefabs depending on whether the player is indoors.
 * When the time reaches weatherChangeTime outdoors, it builds a weighted pool from the allowed
 * weathers for the current area type and calls ChangeWeather. ChangeWeather sets a randomised
 * duration, may make the player speak, starts the new prefabs and flags the old ones as ending.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Weather
{
    public string weatherName;
    public GameObject weatherPrefab;
    /// <summary>
    /// Second effect object, placed at weatherPrefabNextX beside the first when the weather starts.
    /// </summary>
    public GameObject weatherPrefabNext;
    /// <summary>
    /// Copied in Awake from the second prefab's scene position.
    /// </summary>
    public float weatherPrefabNextX;
    public SunState sunState;
    public CloudState cloudState;
    public bool generateThunder;
    public float weatherPlayerSpeed;
    /// <summary>
    /// Base duration that ChangeWeather scales randomly.
    /// </summary>
    public float weatherLastTime;
    public string[] startPlayerSpeak;
    public string[] endPlayerSpeak;
    /// <summary>
    /// Number of copies this weather gets in the random draw pool before area adjustments.
    /// </summary>
    public int baseWeight;
    /// <summary>
    /// Weather names that may follow this one, besides the two always-allowed weathers named 晴 and
    /// 阴.
    /// </summary>
    public List<string> nextWeatherRange;
    /// <summary>
    /// When non-empty, this weather is only drawn in the listed area types.
    /// </summary>
    public List<string> mustShowAreaType;
    /// <summary>
    /// When non-empty, this weather is never drawn in the listed area types.
    /// </summary>
    public List<string> neverShowAreaType;
    /// <summary>
    /// Listed area types add one to the draw weight.
    /// </summary>
    public List<string> oftenShowAreaType;
    /// <summary>
    /// Listed area types remove one from the draw weight, unless the often list already matched.
    /// </summary>
    public List<string> rareShowAreaType;
    public float accChange;
    public float speedChange;
}

public class EnvironmentController : MonoBehaviour
{
    public Weather[] weathers;
    public Weather nowWeather;
    public float weatherChangeTime;
    bool weatherStarted;
    public float lastWeatherChangeTime;
    static EnvironmentController _instance;
    public static EnvironmentController Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
        // Captures the second prefab's scene x before anything moves it; ChangeWeather puts it
        // back there.
        for (int i = 0; i < weathers.Length; i++)
        {
            if (weathers[i].weatherPrefabNext != null)
            {
                weathers[i].weatherPrefabNextX = weathers[i].weatherPrefabNext.transform.position.x;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        ResetNowWeather();
    }
    public void ResetNowWeather()
    {
        nowWeather = weathers[0];
    }
    private void OnDisable()
    {
        ReturnClearWeather();
    }
    /// <summary>
    /// Flags the current prefabs as ending without deactivating them, then returns to the default
    /// without going through ChangeWeather, so weatherChangeTime keeps its old value.
    /// </summary>
    public void ReturnClearWeather()
    {
        if (nowWeather.weatherPrefab != null)
        {
            nowWeather.weatherPrefab.GetComponent<WeatherSPEController>().ending = true;
        }
        if (nowWeather.weatherPrefabNext != null)
        {
            nowWeather.weatherPrefabNext.GetComponent<WeatherSPEController>().ending = true;
        }
        nowWeather = weathers[0];
    }
    public void ChangeWeather(int weatherID)
    {
        Weather lastWeather = nowWeather;
        nowWeather = weathers[weatherID];
        // A weatherLastTime of 100 gives a duration between 90 and 120.
        weatherChangeTime = nowWeather.weatherLastTime * Random.Range(0.9f,1.2f);
        // The start line is spoken only outside a started fight and when no local event object is
        // set.
        if (nowWeather.startPlayerSpeak.Length > 0 && FightController.Instance.fightState != FightState.fightStarted && LocalEventController.Instance.nowEventObject == null)
        {
            PlayerArmy.Instance.PlayerTalk(nowWeather.startPlayerSpeak[Random.Range(0, nowWeather.startPlayerSpeak.Length)]);
        }
        // Drawing the same weather again keeps its prefabs running; only the duration and the
        // speech are renewed.
        if (nowWeather != lastWeather)
        {
            if (nowWeather.weatherPrefab != null)
            {
                nowWeather.weatherPrefab.SetActive(true);
                nowWeather.weatherPrefab.GetComponent<WeatherSPEController>().starting = true;
                nowWeather.weatherPrefab.GetComponent<WeatherSPEController>().WeatherStart();
            }
            if (nowWeather.weatherPrefabNext != null)
            {
                nowWeather.weatherPrefabNext.SetActive(true);
                nowWeather.weatherPrefabNext.GetComponent<WeatherSPEController>().starting = true;
                nowWeather.weatherPrefabNext.GetComponent<WeatherSPEController>().WeatherStart();
                // The first prefab is moved to x=0 and the second to its stored x, both at the
                // first prefab's y and z.
                nowWeather.weatherPrefab.transform.position = new Vector3(0, nowWeather.weatherPrefab.transform.position.y, nowWeather.weatherPrefab.transform.position.z);
                nowWeather.weatherPrefabNext.transform.position = new Vector3(nowWeather.weatherPrefabNextX, nowWeather.weatherPrefab.transform.position.y, nowWeather.weatherPrefab.transform.position.z);
            }
            if (lastWeather.weatherPrefab != null)
            {
                lastWeather.weatherPrefab.GetComponent<WeatherSPEController>().ending = true;
            }
            if (lastWeather.weatherPrefabNext != null)
            {
                lastWeather.weatherPrefabNext.GetComponent<WeatherSPEController>().ending = true;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Time runs outdoors, and indoors only for non-default weather, so such weather can run
        // out while the player is inside.
        if (!LocalEventController.Instance.isIndoor || nowWeather != weathers[0])
        {
            lastWeatherChangeTime += Time.deltaTime;
        }
        // Visibility is applied every frame, so the prefabs follow indoor changes at once.
        if (LocalEventController.Instance.isIndoor)
        {
            if (nowWeather.weatherPrefab != null)
            {
                nowWeather.weatherPrefab.SetActive(false);
            }
            if (nowWeather.weatherPrefabNext != null)
            {
                nowWeather.weatherPrefabNext.SetActive(false);
            }
        }
        else
        {
            if (nowWeather.weatherPrefab != null)
            {
                nowWeather.weatherPrefab.SetActive(true);
            }
            if (nowWeather.weatherPrefabNext != null)
            {
                nowWeather.weatherPrefabNext.SetActive(true);
            }
            if (lastWeatherChangeTime >= weatherChangeTime)
            {
                lastWeatherChangeTime = 0f;
                List<int> candidateWeatherIDs = new List<int>();
                List<int> realWeatherIDs = new List<int>();
                // From 晴 or 阴 every weather is a candidate. From any other weather, only those two
                // and the names in its nextWeatherRange are candidates.
                if (nowWeather.weatherName == "晴" || nowWeather.weatherName == "阴")
                {
                    for (int i = 0; i < weathers.Length; i++)
                    {
                        candidateWeatherIDs.Add(i);
                    }
                }
                else
                {
                    for (int i = 0; i < weathers.Length; i++)
                    {
                        if (weathers[i].weatherName == "晴" || weathers[i].weatherName == "阴" || nowWeather.nextWeatherRange.Contains(weathers[i].weatherName) == true)
                        {
                            candidateWeatherIDs.Add(i);
                        }
                    }
                }
                string nowAreaTypeName = ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].typeName;

                // Iterates backwards so that removing an entry does not shift candidates not yet
                // visited.
                for (int i = candidateWeatherIDs.Count - 1; i >= 0; i--)
                {
                    // A candidate is dropped when its must-show list is non-empty and lacks the
                    // area, or its never-show list contains the area.
                    if ((weathers[candidateWeatherIDs[i]].mustShowAreaType.Count != 0 && weathers[candidateWeatherIDs[i]].mustShowAreaType.Contains(nowAreaTypeName) == false) ||
                        (weathers[candidateWeatherIDs[i]].neverShowAreaType.Count != 0 && weathers[candidateWeatherIDs[i]].neverShowAreaType.Contains(nowAreaTypeName) == true))
                    {
                        candidateWeatherIDs.Remove(candidateWeatherIDs[i]);
                    }
                    else
                    {
                        int weatherWeight = weathers[candidateWeatherIDs[i]].baseWeight;
                        if (weathers[candidateWeatherIDs[i]].weatherName == "晴")
                        {
                            // The weight of 晴 is scaled by the area's goodWeatherRate, rounded and
                            // kept at least 1. For example, base 5 times 1.4 gives 7.
                            weatherWeight = Mathf.Max(1, Mathf.RoundToInt(weathers[candidateWeatherIDs[i]].baseWeight * ReGameController.Instance.worldData.playerPoint.localPointSpeAdd.localSpeAddData[(int)LocalSpeAddDataType.goodWeatherRate]));
                        }
                        // Often adds 1 and rare subtracts 1. A weight of zero or less adds no pool
                        // entries.
                        if (weathers[candidateWeatherIDs[i]].oftenShowAreaType.Contains(nowAreaTypeName) == true)
                        {
                            weatherWeight += 1;
                        }
                        else if (weathers[candidateWeatherIDs[i]].rareShowAreaType.Contains(nowAreaTypeName) == true)
                        {
                            weatherWeight -= 1;
                        }

                        // Each candidate is repeated weight times, so the uniform draw below is
                        // proportional. Weights 3 and 1 give 75% and 25%.
                        for (int j = 0; j < weatherWeight; j++)
                        {
                            realWeatherIDs.Add(candidateWeatherIDs[i]);
                        }
                    }
                }
                // The outgoing weather's end line is spoken before the switch.
                if (nowWeather.endPlayerSpeak.Length > 0 && FightController.Instance.fightState != FightState.fightStarted)
                {
                    PlayerArmy.Instance.PlayerTalk(nowWeather.endPlayerSpeak[Random.Range(0, nowWeather.endPlayerSpeak.Length)]);
                }
                // The int Random.Range excludes its upper bound, so any pool index can be drawn.
                ChangeWeather(realWeatherIDs[Random.Range(0, realWeatherIDs.Count)]);

            }

        }

    }
}
