// 交给游戏的一段道路
public class MapConfig
{
	public MapType type;
	public int sceneID;
	public int mapID;
	public int obstacleID;
	public float speed;
	public float pipeSpeed;
	public int decorationID;
	public int pathID;
	/// <summary>
	/// The constructor stores the array reference as given, so later writes to the source array
	/// show up here.
	/// </summary>
	public float[] speeds;
	public string info;

	/// <summary>
	/// Each argument goes straight into its field, with no checks or defaults.
	/// </summary>
	public MapConfig(MapType type, int sceneID, int mapID, int obstacleID, float speed, float pipeSpeed, int decorationID, int pathID, float[] speeds, string info)
	{
		this.type = type;
		this.sceneID = sceneID;
		this.mapID = mapID;
		this.obstacleID = obstacleID;
		this.speed = speed;
		this.pipeSpeed = pipeSpeed;
		this.decorationID = decorationID;
		this.pathID = pathID;
		this.speeds = speeds;
		this.info = info;
	}
}
