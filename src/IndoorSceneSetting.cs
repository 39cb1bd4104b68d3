/*
 * Scene settings and their plot notes can both be copied: a note copies field by field, while a
 * scene setting writes its whole object graph to an in-memory binary stream and reads it back, so
 * its lists and notes come out as new objects.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


/// <summary>
/// Scene settings cannot clone without this attribute, because the binary formatter writes every
/// note in their plotPaperText list and throws on types that lack it.
/// </summary>
[Serializable]
public class PlotPaperText : ICloneable
{
    public int roomID;
    public string textTitle;
    public string textInfo;
    public object Clone()
    {
        // 字段只有值类型和不可变字符串，逐字段复制即为完整副本
        return MemberwiseClone();
    }
}


[Serializable]
public class IndoorSceneSetting : ICloneable
{

    public int indoorSceneID;
    public bool haveNet;
    public float indoorItemRate;
    public RewardTypeLimit indoorItemTypeLimit;
    public float enemyRateChange;           //敌人刷新概率变动
    public float npcRateChange;             //非战斗人员刷新概率变动
    public float hostageRateChange;         //人质刷新概率变动
    public float trapRateChange;            //陷阱房间刷新概率变动
    public List<int> forceRoomDoorID;       //强制房间id
    public List<int> forceRoomDoorTrapID;   //强制陷阱id
    public List<PlotPaperText> plotPaperText;//剧情字条
    public string enterPlayerSpeak;               //普通房间内主角死亡台词
    public bool noAutoOpenDoor;             //门自动开关


    public object Clone()
    {
        using (MemoryStream stream = new MemoryStream(1000))
        {
            
            //StreamingContextStates.Clone：克隆生成器，序列化并反序列化一个对象完整的副本
            BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
            //将对象及其所有的引用对象表示为基于当前对象图的等效深层副本
            formatter.Serialize(stream, this);
            // Rewind so Deserialize reads the bytes just written from the start, not from the
            // stream's end.
            stream.Seek(0, SeekOrigin.Begin);
            object info = formatter.Deserialize(stream);
            stream.Close();
            return info;
        }
    }
}
