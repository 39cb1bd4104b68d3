/*
 * Holds a name and a list of description strings, and makes a deep copy by serializing the object
 * into memory and reading it back.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class BaseDescribe : ICloneable
{
	public string name;
	public List<string> describe;

	public BaseDescribe ()
	{
		// The list starts empty, so callers can add lines without a null check.
		describe = new List<string> ();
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
