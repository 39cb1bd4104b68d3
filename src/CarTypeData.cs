/*
 * Serializable template for a car body: danger level range, base speed, per-part hp ratios,
 * position lists for weapons, heroes and wheel contacts, and a hit box. Clone makes an independent
 * copy by binary serialization.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[System.Serializable()]
public class CarTypeData : System.ICloneable
{
	
	public string name;	
	public int minDangerLv;
	public int maxDangerLv;

	public float baseSpeed;
	public List<float> carPartHpRate; // 三种耐久比例

	public List<Vector3> weaponPos; // 4种武器位置,左上，右上，左下，右下
	public List<Vector3> heroPos; // 4个人物战斗位置
	public List<Vector3> trackPos; // 4个车轮触地位置
	public float trackScale;

	public bool randomEnemy;

	public List<float> hitBox;

	/// <summary>
	/// All lists start empty, so weaponPos, heroPos and trackPos must be filled before anything
	/// indexes them.
	/// </summary>
	public CarTypeData()
	{
		this.carPartHpRate = new List<float>();
		this.weaponPos = new List<Vector3>();
		this.heroPos = new List<Vector3>();
		this.trackPos = new List<Vector3>();
		this.hitBox = new List<float>();
	}

	public object Clone()
	{
		using (MemoryStream memoryStream = new MemoryStream(1000))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			binaryFormatter.Serialize(memoryStream, this);
			memoryStream.Seek(0, System.IO.SeekOrigin.Begin);
			object result = binaryFormatter.Deserialize(memoryStream);
			
			memoryStream.Close();
			
			return result;
		}
	}
}
