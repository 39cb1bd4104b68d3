/*
 * Holds a named bonus as a HeroSpeAddData and deep-copies itself through a binary serialization
 * round trip in memory.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

[Serializable]
public class Hobby : ICloneable
{
	public string name;

	public HeroSpeAddData speAddData = new HeroSpeAddData();

	#region ICloneable implementation
	
	public object Clone ()
	{
		using (var memstream = new MemoryStream(1000))
		{
			// Every type reachable from this object, HeroSpeAddData included, must be
			// serializable, or Serialize throws.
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
