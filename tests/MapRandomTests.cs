using System.Linq;
using System.Reflection;
using Xunit;

public class MapRandomTests
{
	static MapContent Entry(MapType type, int mapID, int obstacleID = 0, string info = null)
	{
		return new MapContent { type = type, mapID = mapID, obstacleID = obstacleID, decorationID = 5, pathID = 6, speed = 2.5f, info = info };
	}

	// 如 Unity: 新组件，填好 Inspector 字段
	static MapRandom New(params MapContent[][] scenes)
	{
		MapRandom m = new MapRandom();
		// SceneIDs start at 11, so sceneID in a config is not confused with the 1-based scene
		// number.
		m.mapContentArrList = scenes.Select((s, i) => new MapContentArr { mapContents = s, SceneID = 11 + i }).ToArray();
		m.mapLib = new[] { new MapLib("3_1_7_8,3_2_7_8,3_3_7_8", "lib") };
		m.mapPackage = new[] { new MapLib("1_16,1_17", "p1"), new MapLib("2_20,2_21,2_22", "p2") };
		m.mapPackageIDsArr = new[] { new MapLib("1,2", "ids") };
		return m;
	}

	// 再调用私有的 Start
	static MapRandom Started(MapRandom m)
	{
		typeof(MapRandom).GetMethod("Start", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m, null);
		return m;
	}

	static MapRandom TwoFixedScenes()
	{
		return Started(New(new[] { Entry(MapType.指定, 1, 2), Entry(MapType.指定, 3, 4) }, new[] { Entry(MapType.指定, 7, 8) }));
	}

	[Fact]
	public void StartSetsCursorLoopCountsAndInd()
	{
		MapRandom m = New(new[] { Entry(MapType.指定, 1), Entry(MapType.指定, 2) }, new[] { Entry(MapType.指定, 3) });
		m.SceneID = 2; m.SceneMapId = 1; m.ArrayMapId = 1;
		Started(m);
		// Start overwrites preset cursor values; RandomPackMapId -1 means no random group is under
		// way.
		Assert.Equal(new[] { 1, 0, 0, -1 }, new[] { m.SceneID, m.SceneMapId, m.ArrayMapId, m.RandomPackMapId });
		Assert.Equal(2, m.sceneLoopCount.Length);
		// ind is the entry's position within its scene.
		Assert.Equal(1, m.mapContentArrList[0].mapContents[1].ind);
	}

	[Fact]
	public void DebugStartBeginsAtStartIDAndNeverBelowZero()
	{
		MapRandom m = New(new[] { Entry(MapType.指定, 1), Entry(MapType.指定, 2), Entry(MapType.指定, 3) });
		m.isDebug = true; m.SceneID = 1; m.mapContentStartID = 2;
		// The debug start ID is 1-based: 2 starts at index 1, and 0 is clamped to index 0.
		Assert.Equal(1, Started(m).SceneMapId);
		m.mapContentStartID = 0;
		Assert.Equal(0, Started(m).SceneMapId);
	}

	[Fact]
	public void GetRoadCountCountsPiecesOfEveryTypeAndGroupPastPackageCountAsZero()
	{
		MapRandom m = Started(New(new[] {
			Entry(MapType.指定, 1), Entry(MapType.随机, 1), Entry(MapType.特殊, 1), Entry(MapType.分叉路, 1),
			Entry(MapType.打组, 2), Entry(MapType.打组, 3), Entry(MapType.随机组, 1) }));
		// Single-piece types count 1 each (4). 打组 2 counts package 2's 3 pieces, while 打组 3 has no
		// package (0). 随机组 1 counts every piece of packages 1 and 2 (2+3).
		Assert.Equal(4 + 3 + 0 + 2 + 3, m.GetRoadCount(1));
	}

	[Fact]
	public void FixedGivesEntryIDsAndSpeed()
	{
		MapConfig c = TwoFixedScenes().GetNextMapContent();
		Assert.Equal(new[] { 11, 1, 2, 5, 6 }, new[] { c.sceneID, c.mapID, c.obstacleID, c.decorationID, c.pathID });
		Assert.Equal(MapType.指定, c.type);
		Assert.Equal(2.5f, c.speeds[0]);
		Assert.Equal(MapRandom.SPEED_NUM, c.speeds.Length);
	}

	[Fact]
	public void RandomGivesOneEntryOfItsLibraryAsFixed()
	{
		MapRandom m = Started(New(new[] { Entry(MapType.随机, 1) }));
		MapConfig c = m.GetNextMapContent();
		// A 随机 piece is reported as 指定; every library entry has mapID 3, decoration 7 and path 8.
		Assert.Equal(MapType.指定, c.type);
		Assert.Equal(3, c.mapID);
		Assert.InRange(c.obstacleID, 1, 3);
		Assert.Equal(new[] { 7, 8 }, new[] { c.decorationID, c.pathID });
	}

	[Fact]
	public void SpecialAndForkKeepTypeAndInfoWithNoObstacle()
	{
		MapRandom m = Started(New(new[] { Entry(MapType.特殊, 4, 9, "boss"), Entry(MapType.分叉路, 5, 9, "fork") }));
		MapConfig a = m.GetNextMapContent(), b = m.GetNextMapContent();
		// The entries carry obstacle 9, but these types return 0.
		Assert.Equal((MapType.特殊, 4, 0, "boss"), (a.type, a.mapID, a.obstacleID, a.info));
		Assert.Equal((MapType.分叉路, 5, 0, "fork"), (b.type, b.mapID, b.obstacleID, b.info));
	}

	[Fact]
	public void GroupGivesItsPackageInOrderThenMovesOn()
	{
		MapRandom m = Started(New(new[] { Entry(MapType.打组, 2), Entry(MapType.指定, 9) }));
		int[] obstacles = Enumerable.Range(0, 4).Select(i => m.GetNextMapContent().obstacleID).ToArray();
		// After package 2's three pieces, the next entry follows; its obstacle is Entry's default
		// 0.
		Assert.Equal(new[] { 20, 21, 22, 0 }, obstacles);
	}

	[Fact]
	public void RandomGroupGivesAllPiecesOfOnePackage()
	{
		// The package is picked at random, so repeated runs are likely to hit both.
		for (int run = 0; run < 20; run++)
		{
			MapRandom m = Started(New(new[] { Entry(MapType.随机组, 1), Entry(MapType.指定, 9) }));
			MapConfig first = m.GetNextMapContent();
			int[] expected = first.mapID == 1 ? new[] { 16, 17 } : new[] { 20, 21, 22 };
			int[] got = new[] { first.obstacleID }.Concat(Enumerable.Range(1, expected.Length - 1).Select(i => m.GetNextMapContent().obstacleID)).ToArray();
			Assert.Equal(expected, got);
			Assert.Equal(-1, m.RandomPackMapId);
			Assert.Equal(9, m.GetNextMapContent().mapID);
		}
	}

	[Fact]
	public void SceneEndCountsLoopAndWrapsToSceneOne()
	{
		MapRandom m = TwoFixedScenes();
		int[] maps = Enumerable.Range(0, 4).Select(i => m.GetNextMapContent().mapID).ToArray();
		Assert.Equal(new[] { 1, 3, 7, 1 }, maps);
		// Each scene counts one loop when it is left, and scene 2 wraps to scene 1.
		Assert.Equal(new[] { 1, 1 }, m.sceneLoopCount);
		Assert.Equal(1, m.SceneID);
	}

	[Fact]
	public void DebugWrapsFromEndIDToStartID()
	{
		MapRandom m = New(new[] { Entry(MapType.指定, 1), Entry(MapType.指定, 2), Entry(MapType.指定, 3), Entry(MapType.指定, 4) });
		m.isDebug = true; m.SceneID = 1; m.mapContentStartID = 2; m.mapContentEndID = 3;
		Started(m);
		int[] maps = Enumerable.Range(0, 3).Select(i => m.GetNextMapContent().mapID).ToArray();
		// The debug range 2..3 is 1-based and inclusive; after 3 the cursor returns to 2.
		Assert.Equal(new[] { 2, 3, 2 }, maps);
	}

	[Fact]
	public void SkipMapJumpsAheadAndRollsIntoNextScene()
	{
		MapRandom m = TwoFixedScenes();
		Assert.Equal(3, m.SkipMap(1).mapID);
		// Skipping past the end of scene 1 stops at the first entry of scene 2 rather than
		// counting on through it.
		Assert.Equal(7, m.SkipMap(5).mapID);
		Assert.Equal(2, m.SceneID);
		// 从随机组中途跳到另一随机组：从其第一块开始
		m = New(new[] { Entry(MapType.随机组, 1), Entry(MapType.随机组, 2) });
		m.mapPackageIDsArr = new[] { new MapLib("1,2", "ids"), new MapLib("1", "ids2") };
		Started(m).GetNextMapContent();
		// Scene 1's second 随机组 allows only package 1, so its first piece has obstacle 16.
		Assert.Equal(16, m.SkipMap(1).obstacleID);
	}

	[Fact]
	public void GotoNewSceneAndMapJumpsOrChangesNothing()
	{
		MapRandom m = TwoFixedScenes();
		// An unknown scene, a map past the count, or map 0 returns null and leaves the cursor at
		// (1,0).
		Assert.Null(m.GotoNewSceneAndMap(3, 1));
		Assert.Null(m.GotoNewSceneAndMap(1, 3));
		Assert.Null(m.GotoNewSceneAndMap(1, 0));
		Assert.Equal((1, 0), (m.SceneID, m.SceneMapId));
		Assert.Equal(3, m.GotoNewSceneAndMap(1, 2).mapID);
		Assert.Equal(7, m.GotoNewSceneAndMap(2, 1).mapID);
		Assert.Equal(12, m.GetFirstSceneID());
		// 从打组中途跳到另一打组：从其第一块开始
		m = Started(New(new[] { Entry(MapType.打组, 2), Entry(MapType.打组, 1) }));
		m.GetNextMapContent(); m.GetNextMapContent();
		Assert.Equal(16, m.GotoNewSceneAndMap(1, 2).obstacleID);
	}

	[Fact]
	public void GetSceneMapCountIsZeroForInvalidScene()
	{
		MapRandom m = TwoFixedScenes();
		// Scene numbers are 1-based; 0 or one past the count gives 0 rather than throwing.
		Assert.Equal(new[] { 2, 1, 0, 0 }, new[] { m.GetSceneMapCount(1), m.GetSceneMapCount(2), m.GetSceneMapCount(0), m.GetSceneMapCount(3) });
	}

	[Fact]
	public void GetRoadInfoShowsCursorAndLastPick()
	{
		MapRandom m = Started(New(new[] { Entry(MapType.打组, 1) }));
		m.GetNextMapContent();
		Assert.Equal("0:1_1_16_0", m.GetRoadInfo());
	}

	[Fact]
	public void ResetMapRandomRewindsAndClearsLoopCounts()
	{
		MapRandom m = TwoFixedScenes();
		for (int i = 0; i < 3; i++) m.GetNextMapContent();
		m.ResetMapRandom();
		// The next piece restarts at the first entry of scene 1.
		Assert.Equal(new[] { 0, 0 }, m.sceneLoopCount);
		Assert.Equal(1, m.GetNextMapContent().mapID);
	}
}
