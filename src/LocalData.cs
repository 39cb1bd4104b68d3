/*
 * Holds serializable data records for areas, buildings, roads, map points, event processes and
 * hero bonuses, most of them fields only. Several classes implement Clone by writing themselves
 * through a BinaryFormatter into a memory stream and reading the result back, so a clone is a deep
 * copy of everything its fields reach. Two bonus containers hold one value per member of an enum.
 * LocalPointSpeAddData keys a dictionary by position in LocalSpeAddDataType and combines instances
 * by multiplication. HeroSpeAddData indexes a list by HeroSpeAddDataType and combines instances by
 * addition, subtraction and scaling. SerializableDictionary rebuilds its entries from two parallel
 * lists after Unity deserializes it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

#region 地区

/// <summary>
/// Field-only record with no logic of its own; [Serializable] lets Unity save these values and show
/// them in the inspector.
/// </summary>
[Serializable]
public class BuildingType
{
    public string typeName;
    public List<int> forceAreaType;
    public int minNum;
    public int maxNum;
    public float distanceLimit;
    
    public int produceMoney;
    public int produceFood;
    public int produceOil;
    public int dangerChange;
    public int treasureChange;
    public int speEventID;
    public int speEventNum;
    public int minMapSize;
    public int eventNumChange;
    public int keeperBossLv;
    public float changeResistStrength;
    public float changeTechCost;
    public float changeResistStrengthPerDay;

    public float changeWoundRecoverRate;
    public float changeForgeSuccessRate;
    public int changeMaxItemNum;
    public float changeCookCostRate;
    public float changeCarOilCostRate;
    public float changeShopPriceRate;
    public float changeEquipEnhanceSuccessRate;
    public float changeSpePracticeTimeRate;
    public int changeMinDangerNum;
}

/// <summary>
/// Field-only record with no Clone; waterColor and areaSpeParticle hold Unity values, a Color and
/// GameObject references, rather than plain numbers and strings.
/// </summary>
[Serializable]
public class AreaType
{
    public string typeName;
    public bool isBaseType;
    public List<string> oppositeType;
    public string environmentSoundName;
    public List<string> startSearchText;
    public List<RewardTypeLimit> rewardTypeLimit;
    public float baseExposure;
    public bool haveWater;
    public Color waterColor;
    public List<GameObject> areaSpeParticle;
    public List<ResourceEarnRate> resourceEarnRate;
    public int heavyEquipAdvantage;
    public int lightEquipAdvantage;
}

/// <summary>
/// Pairs one RewardTypeLimit with a float rate; AreaType keeps a list of these.
/// </summary>
[Serializable]
public class ResourceEarnRate
{
    public RewardTypeLimit resourceType;
    public float resourceRate;
}
#endregion

#region 点
[Serializable]
public class RoadType
{
    public string roadTypeName;
    public float minDistance;
    /// <summary>
    /// speedRate and enemyRate start at 1 instead of the float default 0 when an instance is
    /// constructed; the other fields start at their defaults.
    /// </summary>
    public float speedRate = 1;
    public float enemyRate = 1;
    public int spriteHeight;
}

[Serializable]
public class LocalSizeData
{
    public string sizeName;
    public int mapSize;
    public float iconScale;
    public int[] eventNumRange;
    public int[] enemyNumRange;
    public float minDistancePer;
    public float maxDistancePer;
    public int weight;
}

/// <summary>
/// Holds one float per member of LocalSpeAddDataType, keyed by member position 0 to N-1, and
/// combines instances by element-wise multiplication.
/// </summary>
[Serializable]
public class LocalPointSpeAddData : ICloneable
{
    public Dictionary<int, float> localSpeAddData;

    public LocalPointSpeAddData()
    {
        localSpeAddData = new Dictionary<int, float>();
        // One entry per enum member, each starting at 1f, so multiplying by a fresh instance
        // leaves the other operand's values unchanged.
        for (int i = 0; i < Enum.GetValues(typeof(LocalSpeAddDataType)).Length; i++)
        {
            localSpeAddData.Add(i, 1f);
        }
    }

    /// <summary>
    /// Returns a new instance whose entry i is a[i] * b[i]; for example 1.2 and 0.5 give 0.6.
    /// Neither operand is modified, and both must hold every key from 0 to N-1 or the dictionary
    /// indexer throws KeyNotFoundException.
    /// </summary>
    public static LocalPointSpeAddData operator *(LocalPointSpeAddData a, LocalPointSpeAddData b)
    {
        LocalPointSpeAddData tempSpe = new LocalPointSpeAddData();
        for (int i = 0; i < Enum.GetValues(typeof(LocalSpeAddDataType)).Length; i++)
        {
            tempSpe.localSpeAddData[i] = a.localSpeAddData[i] * b.localSpeAddData[i];
        }
        return tempSpe;
    }
    /// <summary>
    /// Deep copy: serializing this object and reading it back yields a new graph with its own
    /// dictionary, so changing the clone never touches the source. Every object the fields reach
    /// must be serializable or Serialize throws.
    /// </summary>
    public object Clone()
    {
        using (Stream objectStream = new MemoryStream(1000))
        {
            // The Clone streaming state tells any serialization callbacks in the graph that the
            // round trip is for copying; the null selector means default serialization.
            IFormatter formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            formatter.Serialize(objectStream, this);
            // Rewinds to the start of the written bytes; without it Deserialize would begin
            // reading at the end of the stream and fail.
            objectStream.Seek(0, SeekOrigin.Begin);
            object result = formatter.Deserialize(objectStream);
            objectStream.Close();
            return result;
        }
    }
}

[Serializable]
public class LocalSpeEventData : ICloneable
{
    public string eventName;
    public string eventDescribe;
    public List<int> eventPrefabID;
    public int tryCreateEventNum;
    public float tryCreateEventRate;
    public bool createSpeEnemy;
    public int speEnemyArmyID;
    public List<int> enemyNumRange;

    /// <summary>
    /// Deep copy by the same serialize-and-read-back round trip as LocalPointSpeAddData.Clone, so
    /// the clone gets its own eventPrefabID and enemyNumRange lists.
    /// </summary>
    public object Clone()
    {
        using (Stream objectStream = new MemoryStream(1000))
        {
            IFormatter formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            formatter.Serialize(objectStream, this);
            objectStream.Seek(0, SeekOrigin.Begin);
            object result = formatter.Deserialize(objectStream);
            objectStream.Close();
            return result;
        }
    }
}

[Serializable]
public class LocalBuffData : ICloneable
{
    public string buffName;
    public string buffDescribe;
    public List<int> buffNumRange;
    public LocalPointSpeAddData localPointSpeAdd;

    /// <summary>
    /// Every new instance gets a multiplier set with all entries at 1 rather than a null field.
    /// </summary>
    public LocalBuffData()
    {
        localPointSpeAdd = new LocalPointSpeAddData();
    }

    /// <summary>
    /// Deep copy through a serialization round trip, so the clone's localPointSpeAdd and
    /// buffNumRange are new objects, not shared with the source.
    /// </summary>
    public object Clone()
    {
        using (Stream objectStream = new MemoryStream(1000))
        {
            IFormatter formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            formatter.Serialize(objectStream, this);
            objectStream.Seek(0, SeekOrigin.Begin);
            object result = formatter.Deserialize(objectStream);
            objectStream.Close();
            return result;
        }
    }
}
#endregion

#region 区域
[Serializable]
public class LocalPoint : ICloneable
{
    public int pointId;
    public int areaType;
    public int buildingType;
    public bool buildingTypeSeen;
    public int dangerLv;
    public bool dangerLvSeen;
    public int treasureLv;
    public bool treasureLvSeen;
    public float conquerLv;
    public bool locked;
    public bool seen;
    public bool been;
    public bool passed;
    public int passedTime;
    public bool moveAble;
    public float x;
    public float y;
    public List<PointRoad> roads;
    public bool autoScaned;
    public int mapSizeID;
    public GetResource finishReward;
    
    public int speLocalBuffID;
    public bool speLocalBuffSeen;
    
    public int governmentDanger;
    public int governmentTreasure;
    public int speCampEventID;
    public int speLocalEventID;
    
    public bool haveCaravan;

    /// <summary>
    /// Left null by the LocalPoint constructor, unlike LocalBuffData, which creates its own in its
    /// constructor.
    /// </summary>
    public LocalPointSpeAddData localPointSpeAdd;

    public LocalPoint()
    {
        // roads is the only collection created here, so a new point starts with an empty road list
        // and null finishReward and localPointSpeAdd.
        roads = new List<PointRoad>();
    }

    /// <summary>
    /// Deep copy through a serialization round trip: roads, finishReward and localPointSpeAdd are
    /// copied too, so PointRoad and every other type they reach must be serializable.
    /// </summary>
    public object Clone()
    {
        using (Stream objectStream = new MemoryStream(1000))
        {
            IFormatter formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            formatter.Serialize(objectStream, this);
            objectStream.Seek(0, SeekOrigin.Begin);
            object result = formatter.Deserialize(objectStream);
            objectStream.Close();
            return result;
        }
    }
}

/// <summary>
/// Pairs a LocalPoint with scene objects: roadsObj and icon are GameObject references, and this
/// class has no Clone.
/// </summary>
[Serializable]
public class LocalPointFull
{
    public LocalPoint localPoint;
    public List<GameObject> roadsObj;
    public GameObject icon;

    public LocalPointFull()
    {
        // Starts with an empty road object list; localPoint and icon stay null until assigned.
        roadsObj = new List<GameObject>();
    }
}
#endregion

#region 事件系统
[Serializable]
public class ProcessData
{
    public List<string> describe;
    public List<ProcessChoice> choices;
}

[Serializable]
public class ProcessChoice
{
    public string choiceDes;
    public string choiceDetail;
    /// <summary>
    /// callFuc holds a method name as text and jumpProcessID an int id; this record only stores
    /// them, and nothing here calls or looks them up.
    /// </summary>
    public string callFuc;
    public int jumpProcessID;
}
#endregion

#region 英雄技能
[Serializable]
public class ArmySpeBuff : ICloneable
{
    public string name;
    /// <summary>
    /// Cloning an ArmySpeBuff also copies this HeroSpeAddData and its list, so the clone's effect
    /// can be changed on its own.
    /// </summary>
    public HeroSpeAddData effect;
    public int lastMinutes;

    public object Clone()
    {
        using (Stream objectStream = new MemoryStream(1000))
        {
            IFormatter formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            formatter.Serialize(objectStream, this);
            objectStream.Seek(0, SeekOrigin.Begin);
            object result = formatter.Deserialize(objectStream);
            objectStream.Close();
            return result;
        }
    }
}

[Serializable]
public class HeroSpeAddDataBase : ICloneable
{
    public string name;
    public float speValue;
    public string positiveName;
    public string negativeName;
    public bool showPercent;

    /// <summary>
    /// Deep copy by serialization round trip; with only strings, a float and a bool, the result
    /// matches a field-by-field copy.
    /// </summary>
    public object Clone()
    {
        using (Stream objectStream = new MemoryStream(1000))
        {
            IFormatter formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            formatter.Serialize(objectStream, this);
            objectStream.Seek(0, SeekOrigin.Begin);
            object result = formatter.Deserialize(objectStream);
            objectStream.Close();
            return result;
        }
    }
}

/// <summary>
/// A Dictionary that Unity can fill from two serialized lists: after Unity deserializes _keys and
/// _values, OnAfterDeserialize rebuilds the entries from them, pairing items by index.
/// </summary>
[Serializable]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, ISerializationCallbackReceiver
{
    [SerializeField]
    List<TKey> _keys;

    [SerializeField]
    List<TValue> _values;
    
    public void OnBeforeSerialize()
    {
    }

    public void OnAfterDeserialize()
    {
        // Clears first so a repeated deserialize starts from the lists alone instead of adding to
        // old entries, which would throw on keys already present.
        this.Clear();

        // Pairs only up to the shorter list; for example 5 keys and 3 values give 3 entries, and
        // the last 2 keys are dropped.
        int count = Mathf.Min(_keys.Count, _values.Count);
        for (int i = 0; i < count; ++i)
        {
            // Add throws ArgumentException if _keys holds the same key twice.
            this.Add(_keys[i], _values[i]);
        }
    }
}

[Serializable]
public class HeroSpeAddData : ICloneable
{
    /// <summary>
    /// One float per HeroSpeAddDataType member; the member's int value is its index.
    /// </summary>
    public List<float> heroSpeAddData;

    public HeroSpeAddData()
    {
        // Sized to the enum's member count with every entry 0, so a new instance adds or subtracts
        // nothing.
        heroSpeAddData = new List<float>(new float[Enum.GetValues(typeof(HeroSpeAddDataType)).Length]);
    }

    public void Reset()
    {
        // A null or empty list is rebuilt at full size; otherwise entries are zeroed in place.
        if (heroSpeAddData == null || heroSpeAddData.Count == 0)
        {
            heroSpeAddData = new List<float>(new float[Enum.GetValues(typeof(HeroSpeAddDataType)).Length]);
        }
        else
        {
            // Zeros the first N entries, N being the enum's member count; the list must hold at
            // least N entries or the indexer throws, and entries past N are left as they are.
            for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
            {
                heroSpeAddData[i] = 0;
            }
        }
    }

    public void Add(HeroSpeAddDataType speAddDataType, float value)
    {
        heroSpeAddData[(int)speAddDataType] += value;
    }

    /// <summary>
    /// The int overload stores the value converted to float, the same as the float overload.
    /// </summary>
    public void Set(HeroSpeAddDataType speAddDataType, int value)
    {
        heroSpeAddData[(int)speAddDataType] = value;
    }

    public void Set(HeroSpeAddDataType speAddDataType, float value)
    {
        heroSpeAddData[(int)speAddDataType] = value;
    }

    public float Get(HeroSpeAddDataType speAddDataType)
    {
        return heroSpeAddData[(int)speAddDataType];
    }

    /// <summary>
    /// Raw index access; an index outside the list throws ArgumentOutOfRangeException.
    /// </summary>
    public float Get(int speAddDataID)
    {
        return heroSpeAddData[speAddDataID];
    }

    public bool isEmpty()
    {
        bool isEmptyData = true;
        for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
        {
            // Rounds to 3 decimals before comparing, so float leftovers such as 0.0004 still count
            // as zero, while a value such as 0.002 does not.
            if (Math.Round(heroSpeAddData[i], 3) != 0)
            {
                isEmptyData = false;
                break;
            }
        }
        return isEmptyData;
    }

    /// <summary>
    /// Element-wise sum into a new instance; neither operand changes, and both lists need at least
    /// N entries, N being the enum's member count.
    /// </summary>
    public static HeroSpeAddData operator +(HeroSpeAddData a, HeroSpeAddData b)
    {
        HeroSpeAddData tempSpe = new HeroSpeAddData();
        for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
        {
            tempSpe.heroSpeAddData[i] = a.heroSpeAddData[i] + b.heroSpeAddData[i];
        }
        return tempSpe;
    }

    /// <summary>
    /// Scales every entry into a new instance; the int and float overloads give the same result per
    /// entry, for example 0.25 * 3 gives 0.75.
    /// </summary>
    public static HeroSpeAddData operator *(HeroSpeAddData a, int b)
    {
        HeroSpeAddData tempSpe = new HeroSpeAddData();
        for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
        {
            tempSpe.heroSpeAddData[i] = a.heroSpeAddData[i] * b;
        }
        return tempSpe;
    }

    public static HeroSpeAddData operator *(HeroSpeAddData a, float b)
    {
        HeroSpeAddData tempSpe = new HeroSpeAddData();
        for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
        {
            tempSpe.heroSpeAddData[i] = a.heroSpeAddData[i] * b;
        }
        return tempSpe;
    }

    /// <summary>
    /// Element-wise difference a[i] - b[i] into a new instance; for example 0.5 - 0.2 gives 0.3 at
    /// that index.
    /// </summary>
    public static HeroSpeAddData operator -(HeroSpeAddData a, HeroSpeAddData b)
    {
        HeroSpeAddData tempSpe = new HeroSpeAddData();
        for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
        {
            tempSpe.heroSpeAddData[i] = a.heroSpeAddData[i] - b.heroSpeAddData[i];
        }
        return tempSpe;
    }
    /// <summary>
    /// Counts the bonus in units. Each entry is divided by the speValue at the same index in
    /// ReGameDataController.Instance.heroSpeDataBase, rounded to the nearest int, and summed. For
    /// example entries 0.3 and -0.1 against speValue 0.1 give 3 + (-1) = 2, so opposite signs
    /// cancel.
    /// </summary>
    public int GetTotalValue()
    {
        int total = 0;
        for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
        {
            total += Mathf.RoundToInt((heroSpeAddData[i] / ReGameDataController.Instance.heroSpeDataBase[i].speValue));
        } 
        return total;
    }

    public object Clone()
    {
        using (Stream objectStream = new MemoryStream(1000))
        {
            IFormatter formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
            formatter.Serialize(objectStream, this);
            objectStream.Seek(0, SeekOrigin.Begin);
            object result = formatter.Deserialize(objectStream);
            objectStream.Close();
            return result;
        }
    }
}

[Serializable]
public class TalentData
{
    /// <summary>
    /// Starts empty; each item is a separate HeroSpeAddData.
    /// </summary>
    public List<HeroSpeAddData> talentChoice;

    public TalentData()
    {
        talentChoice = new List<HeroSpeAddData>();
    }
}
#endregion
