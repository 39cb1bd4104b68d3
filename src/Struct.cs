/*
 * Small serializable records: GetResource pairs a resource id with an amount and can scale and
 * describe it, HeroFaceData starts with eight zero face ids, NickNameData holds two string lists,
 * and Plot with PlotTalk stores dialogue steps. GetResource and Plot deep-copy themselves through
 * a BinaryFormatter round trip in Clone.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class GetResource : ICloneable
{
    public int sourceID;
    public float num;

    public GetResource()
    {
        sourceID = 0;
        num = 0;
    }

    public GetResource(int tempSourceID, float tempNum)
    {
        sourceID = tempSourceID;
        num = tempNum;
    }

    /// <summary>
    /// Scales a copy so the original is untouched; for example num 2.5 * 3 gives 7.5 with the same
    /// sourceID.
    /// </summary>
    public static GetResource operator *(GetResource a, int b)
    {
        GetResource tempMedicine = (GetResource)a.Clone();
        tempMedicine.num *= b;
        return tempMedicine;
    }

    public string GetResourceText()
    {
        return GetResourceText(false);
    }

    /// <summary>
    /// Picks a name key by sourceID: fixed keys for 0, 1, 2, 10 to 13 and -1, and for 50 to 99 the
    /// name of reMedicineData[sourceID - 50], so 52 reads entry 2; any other id gives an empty key.
    /// The key goes through LTLocalization.GetText.
    /// </summary>
    public string GetResourceText(bool showPlus)
    {
        string tempName = string.Empty;
        if (sourceID == 0)
            tempName = "金钱";
        else if (sourceID == 1)
            tempName = "补给";
        else if (sourceID == 2)
            tempName = "石油";
        else if (sourceID == 10)
            tempName = "石块";
        else if (sourceID == 11)
            tempName = "木材";
        else if (sourceID == 12)
            tempName = "金属";
        else if (sourceID == 13)
            tempName = "电子元件";
        else if (sourceID >= 50 && sourceID < 100)
            tempName = ReGameDataController.Instance.reMedicineData[sourceID - 50].name;
        else if (sourceID == -1)
            tempName = "全队生命";

        // A '+' appears only for positive amounts when showPlus is set; otherwise
        // GlobalData.GetMiddleSpace(true) separates name and number. For example num 5 with
        // showPlus gives the name, '+' and '5'.
        return LTLocalization.GetText(tempName) + ((num > 0 && showPlus) ? "+" : GlobalData.GetMiddleSpace(true)) + num.ToString();
    }

    /// <summary>
    /// Deep copy by serializing and reading back; operator * relies on it to leave the source
    /// unchanged.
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
public class EnemyArmyType
{

}

[Serializable]
public class EnemyType
{

}

[Serializable]
public class HeroFaceData
{
    public List<int> faceID;

    public HeroFaceData()
    {
        // Always starts with eight entries, each 0.
        faceID = new List<int>
        {
            0,0,0,0,0,0,0,0
        };
    }
}

[Serializable]
public class NickNameData
{
    public List<string> before;
    public List<string> after;

    public NickNameData()
    {
        before = new List<string>();
        after = new List<string>();
    }
}

[Serializable]
public class Plot : ICloneable
{
    public int ID;
    /// <summary>
    /// Cloning a Plot also copies this list and each PlotTalk in it, so PlotTalk must stay
    /// [Serializable] for Clone to work.
    /// </summary>
    public List<PlotTalk> plotTalks;
    public string plotEndFuc;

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
public class PlotTalk
{
    public string text;
    public string faceName;
    public bool faceLeft;
    public string feeling;
    public string backPic;
    public string bgm;
    public string sound;
    public string fuc;
}
