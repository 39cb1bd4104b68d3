/*
 * Pairs two lists of BaseDescribe entries, both created empty by the constructor so neither is
 * null after construction.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.Runtime.Serialization.Formatters.Binary;

[Serializable]
public class BaseDescribeDatabase
{
	public List<BaseDescribe> describeList;
	public List<BaseDescribe> replaceList;

	public BaseDescribeDatabase ()
	{
		describeList = new List<BaseDescribe> ();
		replaceList = new List<BaseDescribe> ();
	}
}
