// 代替 Unity: 创建组件，填写 Inspector 字段，调用私有 Start，然后取道路
using System;
using System.Reflection;

// Creates the component with new and fills in its public fields by hand.
MapRandom mapRandom = new MapRandom();
// Two scene tables, whose SceneID values 1 and 2 match the scene numbers queried below.
mapRandom.mapContentArrList = new MapContentArr[] {
	new MapContentArr { SceneID = 1, mapContents = new MapContent[] {
		new MapContent { type = MapType.指定, mapID = 1, obstacleID = 3, speed = 10 },
		new MapContent { type = MapType.随机, mapID = 1, speed = 10 },
		new MapContent { type = MapType.打组, mapID = 1, speed = 12 },
	} },
	new MapContentArr { SceneID = 2, mapContents = new MapContent[] {
		new MapContent { type = MapType.特殊, mapID = 4, speed = 12, pipeSpeed = 2, info = "boss" },
		new MapContent { type = MapType.随机组, mapID = 1, speed = 14 },
		new MapContent { type = MapType.分叉路, mapID = 5, speed = 14, decorationID = 1, info = "fork" },
	} },
};
// Entries such as "3_15" give only map and obstacle, so MapLib reads their decoration and path as
// 0.
mapRandom.mapLib = new MapLib[] { new MapLib("3_1,3_2,3_3,3_4,3_5,3_15", "纯岩石") };
// "2_21_1_2" sets all four parts: map 2, obstacle 21, decoration 1, path 2.
mapRandom.mapPackage = new MapLib[] { new MapLib("1_16,1_17", "连续螃蟹难"), new MapLib("2_20_1,2_21_1_2", "连续岩石") };
mapRandom.mapPackageIDsArr = new MapLib[] { new MapLib("1,2", "螃蟹或岩石") };
// Start is non-public, so it is found by reflection with the NonPublic and Instance flags and
// invoked with no arguments, after every field above is assigned.
typeof(MapRandom).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mapRandom, null);

// Scenes are counted from 1 to the array length, not from 0.
for (int scene = 1; scene <= mapRandom.mapContentArrList.Length; scene++)
	Console.WriteLine("scene " + scene + " road count " + mapRandom.GetRoadCount(scene));
for (int i = 0; i < 12; i++)
{
	MapConfig c = mapRandom.GetNextMapContent();
	// GetRoadInfo is read right after GetNextMapContent, so it reports the state after this step.
	Console.WriteLine(c.type + " scene " + c.sceneID + " map " + c.mapID + " obstacle " + c.obstacleID + " decoration " + c.decorationID + " path " + c.pathID
		+ " speed " + c.speed + " pipeSpeed " + c.pipeSpeed + " speeds " + string.Join("/", c.speeds) + " info " + c.info + " | " + mapRandom.GetRoadInfo());
}
