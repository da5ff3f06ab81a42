/*
 * Holds a comma-separated list of map entries and splits the string again on every read, returning
 * one underscore-separated part of an entry as an int; RandomIndex picks an entry index for these
 * getters.
 */
using System;

// 地图库: maps 为逗号分隔的 mapID_obstacleID_decorationID_pathID，缺省部分为 0
[Serializable]
public class MapLib
{
	public string maps;
	public string name;

	public MapLib(string maps, string name)
	{
		this.maps = maps;
		this.name = name;
	}

	/// <summary>
	/// An empty maps string still splits into one element, so Count is 1.
	/// </summary>
	public int Count { get { return maps.Split(',').Length; } }

	public int RandomIndex()
	{
		// Range leaves out its upper bound, so the index runs from 0 to Count-1.
		return UnityEngine.Random.Range(0, Count);
	}

	public int GetMapID(int ind) { return GetPart(ind, 0); }
	public int GetObstacleID(int ind) { return GetPart(ind, 1); }
	public int GetDecorationID(int ind) { return GetPart(ind, 2); }
	public int GetPathID(int ind) { return GetPart(ind, 3); }

	int GetPart(int ind, int part)
	{
		string[] parts = maps.Split(',')[ind].Split('_');
		// A part past the end of the entry reads as 0: for "3_15", GetMapID gives 3, GetObstacleID
		// gives 15 and GetPathID gives 0.
		return part < parts.Length ? int.Parse(parts[part]) : 0;
	}
}
