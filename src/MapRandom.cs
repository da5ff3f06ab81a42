/*
 * Turns per-scene lists of map entries into a sequence of MapConfig results, one per
 * GetNextMapContent call. Position is shared state: SceneID picks a scene (1-based), SceneMapId
 * the entry in it (0-based), ArrayMapId the piece inside a package and RandomPackMapId the package
 * drawn for a 随机组 entry (-1 when none is drawn yet). Start must run first, because it fills each
 * entry's ind, sizes sceneLoopCount and sets the starting position. SkipMap, GotoNewSceneAndMap
 * and ResetMapRandom move or clear that position; SkipMap and GotoNewSceneAndMap then fetch
 * through GetNextMapContent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MapContentArr
{
	public MapContent[] mapContents;
	public int SceneID = 1;
}
public class MapRandom : MonoBehaviour
{
    /// <summary>
    /// Length of the speeds array built for an entry whose speeds is null; only slot 0 is filled,
    /// with the entry's speed.
    /// </summary>
    public static int SPEED_NUM = 2;
	public int sceneNum = 3;
	/// <summary>
	/// Scenes are looked up as mapContentArrList[SceneID - 1], so scene 1 is element 0.
	/// </summary>
	public MapContentArr[] mapContentArrList = new MapContentArr[0];
    public MapLib[] mapLib = new MapLib[]{
        new MapLib ("3_1,3_2,3_3,3_4,3_5,3_15","纯岩石"),
    };
    public MapLib[] mapPackage = new MapLib[]{
        new MapLib ("1_16,1_17","连续螃蟹难"),
    };
    public MapLib[] mapPackageIDsArr = new MapLib[]{
        new MapLib ("1,2","连续螃蟹难"),
    };
    public int SceneMapId = 0;
    public int ArrayMapId = 0;
    public int RandomPackMapId = 0;
    /// <summary>
    /// Set in Start to the last MapRandom instance that started.
    /// </summary>
    public static MapRandom self;
    //**********************
    public int SceneID;
    private int GroundID;
    private int ObstaclesID;
    private int DecorationID;
    private int PathID;
    /// <summary>
    /// Counts finished passes through each scene, one slot per mapContentArrList element; it is
    /// created in Start, which ResetMapRandom relies on.
    /// </summary>
    public int[] sceneLoopCount;
    
    MapContent[] mapIndexTable;
    public bool isDebug = false;
    public bool isShowDecorationID = false;
    public bool isShowPathID = false;
    /// <summary>
    /// Both bounds are 1-based: once SceneMapId passes mapContentEndID - 1 in debug mode, it jumps
    /// back to mapContentStartID - 1.
    /// </summary>
    public int mapContentStartID = 1;   //debug的起始地图ID
    public int mapContentEndID = 10;   //debug的终止地图ID
    // Use this for initialization
    void Start ()
    {
        self = this;
        //加载表格数据
        InitMapInd();
        sceneLoopCount = new int[mapContentArrList.Length];
        if(!isDebug){
            SceneID = 1;
            SceneMapId = 0;
        }else{
            SceneMapId = mapContentStartID - 1;
            if(SceneMapId < 0)
                SceneMapId = 0;
        }
        RandomPackMapId = -1;
        ArrayMapId = 0;
    }
    void InitMapInd()
    {
        for(int i=0;i< mapContentArrList.Length;i++)
        {
            MapContent[] table = mapContentArrList[i].mapContents;
            for(int j=0; j< table.Length; j++)
            {
                table[j].ind = j;
            }
        }
    }

    /// <summary>
    /// id is a 1-based scene number. A 打组 entry adds every piece of its package, so a package
    /// listing "1_16,1_17" adds 2. A 随机组 entry adds the pieces of every package it lists, though
    /// only one of them is played per pass.
    /// </summary>
    public int GetRoadCount(int id){
        MapContent[] table = mapContentArrList[id-1].mapContents;
        int count = 0;
        for(int i=0; i< table.Length; i++)
        {
            MapContent content = table[i];
            switch(content.type){
                case MapType.指定:
                case MapType.随机:
                case MapType.特殊:
                case MapType.分叉路:
                count++;
                    break;
                case MapType.打组:
                    // An out-of-range 打组 id is logged and adds nothing; the 随机组 branch below does
                    // no such check.
                    if(content.mapID > mapPackage.Length)
                        Debug.LogError("打组ID超过组数量");
                    else
                    {
                        MapLib mapLib = mapPackage[content.mapID-1];
                        string[] mapIDs = mapLib.maps.Split(',');
                        count += mapIDs.Length;
                    }
                    break;
                case MapType.随机组:
                    string mapIDsArr = mapPackageIDsArr[content.mapID-1].maps;
                    string[] mapPackageIDs = mapIDsArr.Split(',');
                    for(int j=0; j< mapPackageIDs.Length; j ++)
                    {
                        int packageID = int.Parse(mapPackageIDs[j]);
                        MapLib mapLib = mapPackage[packageID-1];
                        count += mapLib.maps.Split(',').Length;
                    }
                    break;
            }
        }
        Debug.Log("GetRoadCount:"+count);
        return count;
    }
    //*****************************************************
    // GET 获取下一个目标
    public MapConfig GetNextMapContent(){
        mapIndexTable = mapContentArrList[SceneID-1].mapContents;
        if(isDebug)
        {
            // Debug mode keeps play inside the start/end range, so play never reaches the
            // end-of-scene branch below if the range ends before the scene does.
            if(SceneMapId > mapContentEndID -1){
                SceneMapId = mapContentStartID -1;
                ArrayMapId = 0;
            }
        }
        // At the end of a scene: count the pass, move to the next scene, and recurse to return
        // that scene's first entry. With 3 scenes, SceneID 3 becomes 4, then wraps to 1.
        if(SceneMapId >= mapIndexTable.Length){   //索引超过最大值
            sceneLoopCount[SceneID-1]++;
            SceneMapId = 0;
            ArrayMapId = 0;
            SceneID++;
            if(SceneID > mapContentArrList.Length)
                SceneID -= mapContentArrList.Length;
            return GetNextMapContent();
        }else{
            MapContent content = mapIndexTable[SceneMapId];
            if(content.speeds == null){
                content.speeds = new float[SPEED_NUM];
                content.speeds[0] = content.speed;
            }
            switch (content.type) {
            case MapType.指定:    //地图库指定地图
                SceneMapId++;
                // The second argument is the SceneID field configured on the scene, not the
                // SceneID index held here.
                return new MapConfig (MapType.指定, mapContentArrList[SceneID - 1].SceneID, content.mapID, content.obstacleID, content.speed, content.pipeSpeed, content.decorationID, content.pathID, content.speeds, null);
            case MapType.随机:    //随机地图库
                // Picks a random piece of the library; the IDs come back through the private
                // fields that SetMapLib fills.
                SetMapLib (mapLib [content.mapID - 1]);
                SceneMapId++;
                // Resolved entries are reported as MapType.指定, so callers get one concrete map.
                return new MapConfig (MapType.指定, mapContentArrList[SceneID - 1].SceneID, GroundID, ObstaclesID, content.speed, content.pipeSpeed, DecorationID, PathID, content.speeds, null);
            case MapType.特殊:    //特殊地图
            case MapType.分叉路:
                SceneMapId++;
                // These keep their own type and pass info through, with obstacle 0.
                return new MapConfig (content.type, mapContentArrList[SceneID - 1].SceneID, content.mapID, 0, content.speed, content.pipeSpeed, content.decorationID, content.pathID, content.speeds, content.info);
            case MapType.打组:    //打组指定
                    // Plays the package's pieces in order, one per call; the entry only advances
                    // after the last one. With Count 2, calls return pieces 0 and 1, then move to
                    // the next entry.
                    MapLib lib = mapPackage [content.mapID - 1];
                    SetMapLib (lib, ArrayMapId);
                    ArrayMapId ++;
                    if (ArrayMapId >= lib.Count) {
                        SceneMapId ++;
                        ArrayMapId = 0;
                    }
                    return new MapConfig (MapType.指定, mapContentArrList[SceneID - 1].SceneID, GroundID, ObstaclesID, content.speed, content.pipeSpeed, DecorationID, PathID, content.speeds, null);
            case MapType.随机组:    //随机组
                    MapLib idsLib = mapPackageIDsArr[content.mapID - 1];
                    // The package is drawn once per entry and kept across calls until all its
                    // pieces are played; then it is reset to -1 so the next 随机组 entry draws again.
                    if (RandomPackMapId < 0) {
                        RandomPackMapId = idsLib.RandomIndex (); //随机序列
                    }
                    int packageID = idsLib.GetMapID (RandomPackMapId);
                    MapLib pack = mapPackage [packageID - 1];
                    SetMapLib (pack, ArrayMapId);
                    ArrayMapId ++;
                    if (ArrayMapId >= pack.Count) {
                        ArrayMapId = 0;
                        RandomPackMapId = -1;
                        SceneMapId ++;
                    }
                    return new MapConfig (MapType.指定, mapContentArrList[SceneID - 1].SceneID, GroundID, ObstaclesID, content.speed, content.pipeSpeed, DecorationID, PathID, content.speeds, null);
            default:
                return null;
            }
        }

    }

    /// <summary>
    /// Picks a random index and reads that piece's four IDs.
    /// </summary>
    private void SetMapLib(MapLib map){
        int ind = map.RandomIndex ();
        SetMapLib(map,ind);
    }

    /// <summary>
    /// Stores ground, obstacle, decoration and path IDs for the MapConfig built next and for
    /// GetRoadInfo.
    /// </summary>
    private void SetMapLib(MapLib map,int ind){
        GroundID = map.GetMapID (ind);
        ObstaclesID = map.GetObstacleID (ind);
        DecorationID = map.GetDecorationID(ind);
        PathID = map.GetPathID (ind);
    }

    public string GetRoadInfo(){
        // For example, entry 4 of scene 2 with IDs 7, 3, 1 gives "4:2_7_3_1".
        return SceneMapId+":"+SceneID + "_" + GroundID + "_" + ObstaclesID + "_"+DecorationID;
    }
    public int GetFirstSceneID(){
        return mapContentArrList [SceneID - 1].SceneID;
    }
    //*****************************************
    public MapConfig SkipMap(int skipNum){
        // Skipping to another entry starts it from its first piece, with a new package pick.
        // Jumping past the end rolls into the next scene through GetNextMapContent.
        SceneMapId += skipNum;
        // A zero skip keeps ArrayMapId and the drawn package, so it returns the next piece of the
        // current package.
        if(skipNum != 0){
            ArrayMapId = 0;
            RandomPackMapId = -1;
        }
        return GetNextMapContent();
    }


    //*****************************************
    public MapConfig GotoNewSceneAndMap(int sceneId,int mapId){
        if(sceneId > 0 && sceneId <= mapContentArrList.Length)
        {
            MapContentArr maparr = mapContentArrList[sceneId - 1];
            if(maparr != null)
            {
                if(mapId > 0 && mapId <= maparr.mapContents.Length)
                {
                    SceneID = sceneId;
                    SceneMapId = mapId - 1;
                    ArrayMapId = 0;
                    RandomPackMapId = -1;
                    return GetNextMapContent(); 
                }
            }
        }
        return null;
    }
    public int GetSceneMapID()
    {
        return SceneMapId;
    }
    public int GetSceneMapCount(int sceneID)
    {
        // sceneID is 1-based; an invalid value logs an error and yields 0.
        if(sceneID > mapContentArrList.Length || sceneID <= 0){
            Debug.LogError("sceneID："+sceneID + "无效！");
            return 0;
        }
        return mapContentArrList[sceneID-1].mapContents.Length;
    }
    //*****************************************
    //重置随机数
    public void ResetMapRandom()
    {
        SceneMapId = 0;
        SceneID = 1;
        for(int i=0; i< sceneLoopCount.Length; i++)
        {
            sceneLoopCount[i] = 0;
        }
        RandomPackMapId = -1;
        ArrayMapId = 0;
    }
    /// <summary>
    /// Holds the id from the previous call, so repeats can be told apart from back-to-back ones.
    /// </summary>
    private int LoadMapInfoPreMapID;
    /// <summary>
    /// A new id is stored with num 1. An id seen again right after itself gets num 2: the sequence
    /// 5, 5 gives num 2, but 5, 6, 5 leaves num at 1.
    /// </summary>
    private void AddToMapDiction(Dictionary<int,LoadMapInfo> mapIDs,int mapID)
    {
        if (!mapIDs.ContainsKey (mapID)) {
            mapIDs.Add (mapID, new LoadMapInfo (mapID, 1));
        } else {
            if (mapID == LoadMapInfoPreMapID) {
                mapIDs [mapID].num = 2;
            }
        }
        LoadMapInfoPreMapID = mapID;
    }
    //*****************************************

}

public class LoadMapInfo{
	public int mapID;
	public int num;

	public LoadMapInfo(int mapID,int num){
		this.mapID = mapID;
		this.num = num;
	}
}
/// <summary>
/// The switches above handle all six values; their default branch only returns null.
/// </summary>
public enum MapType{
	指定,
	随机,
	打组,
	特殊,
	随机组,
	分叉路
}
