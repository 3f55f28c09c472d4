/*
 * Persistent singleton that caches Resources loads by path and converts between DateTime and
 * integer second counts measured from a fixed 1970 epoch at nine o'clock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;


public class Util : SingletonDontDestroy<Util>
{
	private Dictionary<string, Object>	dicPrefabCache = new Dictionary<string, Object>();
	
	public Object LoadPrefab(string strPrefabPath)
	{
		if (string.IsNullOrEmpty(strPrefabPath))
		{
			Debug.Log("ERROR : load fail prefab, " + strPrefabPath);
			return null;
		}
		
		Object res;
		
		if(dicPrefabCache.TryGetValue(strPrefabPath, out res))
		{
			// A cached entry that Unity has since destroyed compares equal to null, so it is
			// loaded again.
			if(res != null)
				return res;
		}
		
		Object newRes = Resources.Load(strPrefabPath);
		
		// Failed loads are not cached, so the next call retries.
		if (newRes == null)
		{
			Debug.Log("ERROR : load fail prefab, " + strPrefabPath);
			return newRes;
		}
		dicPrefabCache[strPrefabPath] = newRes;
		
		return newRes;
	}
	
	public GameObject LoadPrefabInstance(string strPrefabPath)
	{
		GameObject prefab = LoadPrefab(strPrefabPath) as GameObject;
		
		return GameObject.Instantiate(prefab, prefab.transform.position, prefab.transform.rotation) as GameObject;
	}
	
	public GameObject LoadPrefabInstance(string strPrefabPath, Vector3 pos, Quaternion rot)
	{
		GameObject prefab = LoadPrefab(strPrefabPath) as GameObject;
		
		return GameObject.Instantiate(prefab, pos, rot) as GameObject;
	}

	public int GetTimestamp()
	{
		return GetTimestamp(DateTime.Now);
	}

	public int GetTimestamp(DateTime dateTime)
	{
		// Subtracts a local-time epoch, parsed with the current culture, from the given time;
		// Convert.ToInt32 rounds the fractional seconds.
		return Convert.ToInt32((dateTime - DateTime.Parse("1970-01-01 09:00:00")).TotalSeconds);
	}

	public DateTime Timestamp2DateTime(int timestamp)
	{
		return DateTime.Parse("1970-01-01 09:00:00").AddSeconds(timestamp);
	}
}
