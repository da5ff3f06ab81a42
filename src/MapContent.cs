using System;

// 场景表中的一项，在 Inspector 中配置
[Serializable]
public class MapContent
{
	public MapType type;
	/// <summary>
	/// For 随机, 打组 and 随机组, a 1-based index into mapLib, mapPackage or mapPackageIDsArr.
	/// </summary>
	public int mapID;
	public int obstacleID;
	public int decorationID;
	public int pathID;
	public float speed;
	public float pipeSpeed;
	public string info;
	public float[] speeds;   //由 MapRandom 填充
	public int ind;          //由 InitMapInd 设置
}
