/*
 * Holds a building tech's production target, per-level output gain and list of GetResource
 * entries, and deep-copies them through binary serialization.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class TechData : ICloneable
{
	public string name = null;
	public string building = null;
	//生产对象
	public string changeTarget = null;
	//每级生产产量提升
	public float changePerLv = 0f;
	public List<GetResource> craftResource = null;
	
	/// <summary>
	/// The constructor runs after the field initializer, so craftResource is an empty list, not
	/// null, once the object is built.
	/// </summary>
	public TechData()
	{
		craftResource = new List<GetResource> ();
	}
	
	#region ICloneable implementation
	public object Clone ()
	{
		using (var memstream = new MemoryStream(1000))
		{
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(memstream, this);
			memstream.Seek(0, SeekOrigin.Begin);
			var result = formatter.Deserialize(memstream);
			memstream.Close();
			return result;
		}
	}
	#endregion
}
