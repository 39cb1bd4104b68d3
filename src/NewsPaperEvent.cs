/*
 * Defines three serializable data holders: a timed entry with string replacements, a button, and
 * an event that owns a list of buttons plus random hero and resource settings. Each Clone makes a
 * deep copy by writing the object graph to a memory stream with BinaryFormatter and reading it
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class NewsPaperEventTimeLine : ICloneable {
	public string title;
	public float leftTime;
	public List<ReplaceString> replaceStrings;
	public NewsPaperEventTimeLine(){}
	public object Clone(){
		using(Stream objectStream = new MemoryStream(1000)){
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(objectStream, this);
			// Rewinds so Deserialize reads from the start of the bytes just written rather than
			// from their end.
			objectStream.Seek(0, SeekOrigin.Begin);
			// The result is a fresh object graph, so nested lists and objects are copies, not
			// shared references.
			object result = formatter.Deserialize(objectStream);
			objectStream.Close();
			return result;
		}
	}
}
[Serializable]
public class NewsPaperEventButton : ICloneable {
	public string title;
	public string describe;
	public string callFuc;
	public NewsPaperEventButton(){
	}
	public object Clone(){
		using(Stream objectStream = new MemoryStream(1000)){
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(objectStream, this);
			objectStream.Seek(0, SeekOrigin.Begin);
			object result = formatter.Deserialize(objectStream);
			objectStream.Close();
			return result;
		}
	}
}
[Serializable]
public class NewsPaperEvent: ICloneable{
	public string title;
	public string describe;
	public string happenLimit;
	public int timeLimit;
	public bool speEvent;
	public List<NewsPaperEventButton> buttons;
	public int randomHeroNum;
	public int randomHeroSpe;
	public string randomResourceType;
	public float randomResourceValueRate = 1;

	public NewsPaperEvent () {
		// Starts empty so buttons can be added at once, unlike replaceStrings, which stays null
		// until assigned.
		buttons = new List<NewsPaperEventButton> ();
	}
	public object Clone(){
		using(Stream objectStream = new MemoryStream(1000)){
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(objectStream, this);
			objectStream.Seek(0, SeekOrigin.Begin);
			object result = formatter.Deserialize(objectStream);
			objectStream.Close();
			return result;
		}
	}
}
