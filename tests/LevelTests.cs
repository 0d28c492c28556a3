/*
 * Tests for the "Level" scene, each on a fresh run from the Run base. One group checks the road:
 * RoadMapCreator draws straight and bend tiles within difficulty budgets and chains them on a
 * 130-unit grid, each tile placed by the exit vector of the one before. Each tile's Map picks one
 * of its two entry ends at random, and a saved road is rebuilt as child tiles when the scene
 * starts. Other tests check single objects: the SceneChanger dressing, the progress marker, stop
 * points, station doors, the first-level tip, the out-of-bounds trigger, the wheel mesh and the
 * car-view camera.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Run
{
    public LevelTests() : base("Level") { }

    static RoadMapCreator Roads => Find("Roads").GetComponent<RoadMapCreator>();

    [Fact]
    public void SceneChangerDressesTheLevelForTheCurrentMap()
    {
        User.nowScene = "Snow";
        // The restart is needed so the SceneChanger reads the Snow map while it sets itself up.
        Host.Start("Level");
        SceneChanger changer = Find("SceneChanger").GetComponent<SceneChanger>();
        Material[] materials = { changer.road, changer.cliff, changer.two, changer.ground, changer.bottom };
        Assert.Equal(new[] { "SnowRoad", "SnowCliff", "SnowTwo", "SnowGround", "SnowBottom" }, materials.Select(m => m.GetTexture("_MainTex").name));
        // For Snow the light is expected dimmed to 0.9 and SceneChanger's static index to be 1.
        Assert.Equal((0.9f, 1), (Find("Directional light").GetComponent<Light>().intensity, SceneChanger.index));
    }

    [Fact]
    public void CreatMapChainsTilesWithinTheBudgetsOnTheGrid()
    {
        // Calling it twice still leaves only six active road tiles, so a second build replaces the
        // first road instead of adding to it.
        Act("Roads CrearWorld", "Roads CrearWorld");
        // Easy 4 straights; a bend spends medium and hard, so min(3, 2) bends.
        Assert.Equal((4, 2), (Roads.mapsName.Count(n => n == "Straight"), Roads.mapsName.Count(n => n == "Bend")));
        Assert.Equal(6, Engine.objects.Count(g => g.activeInHierarchy && (g.name == "Straight" || g.name == "Bend")));
        // Walks the chain from the start tile at the origin, whose exit points +y on the grid,
        // that is +z in the world.
        Vector2 grid = Vector2.zero, exit = new Vector2(0, 1);
        for (int i = 1; i < Roads.loadmap.Count; i++)
        {
            grid += exit;
            // Each tile sits one cell of 130 units past the previous one; the first road tile, for
            // example, lands at (0, 0, 130).
            Assert.Equal(new Vector3(grid.x * 130, 0, grid.y * 130), Roads.loadmap[i].transform.position);
            exit = Roads.loadmap[i].outMapVec;
        }
        // mapsPosition holds only the six road tiles, skipping the start tile at index 0 and the
        // end tile at index 7.
        Assert.Equal(Roads.loadmap.Skip(1).Take(6).Select(m => m.transform.position), Roads.mapsPosition);
        Assert.Equal((Vector3.zero, Roads.loadmap[7].transform.position, 78f), (Roads.startMapPosition, Roads.endMapPosition, Roads.BestTime));
    }

    // A bend entered travelling +x turns right or left; a straight keeps -x whichever end it is entered by.
    [Fact]
    public void ATileIsEnteredByEitherEndAtRandom()
    {
        // Even indices enter tile 0 moving -x and odd indices enter tile 1 moving +x; 200 tries
        // make both random ends near certain to appear.
        var ways = Enumerable.Range(0, 200).Select(i => Turn(i % 2, new Vector2(i % 2 * 2 - 1, 0))).ToList();
        var expected = new[] { (new Vector2(-1, 0), 90f), (new Vector2(-1, 0), 270f), (new Vector2(0, -1), 90f), (new Vector2(0, 1), 180f) };
        // Checked both ways: no result falls outside the expected set, and every expected pair
        // turns up.
        Assert.All(ways, way => Assert.Contains(way, expected));
        Assert.All(expected, way => Assert.Contains(way, ways));
    }

    static (Vector2, float) Turn(int tile, Vector2 inVec)
    {
        Map map = ((GameObject)Object.Instantiate(Roads.maps[tile])).GetComponent<Map>();
        map.ChooseRotateRandom(inVec);
        // Yaw is rounded so small float error in eulerAngles does not spoil the match with 90, 180
        // or 270.
        return (map.outMapVec, Mathf.Round(map.transform.eulerAngles.y));
    }

    [Fact]
    public void StartRebuildsTheSavedRoad()
    {
        // The saved road's bend is expected two cells forward, at z 260, and the end one cell to
        // its +x side.
        Assert.Equal(new Vector3(0, 0, 260), Find("Bend(Clone)").transform.position);
        Assert.Equal(Roads.transform, Find("Straight(Clone)").transform.parent);
        Assert.Equal((new Vector3(130, 0, 260), 270f), (Find("End(Clone)").transform.position, Mathf.Round(Find("End(Clone)").transform.eulerAngles.y)));
    }

    [Fact]
    public void TheMarkerFollowsThePlayerFromStartToEnd()
    {
        Find("Car").transform.position = new Vector3(0, 0, 250);
        Act("frames 31");
        // With the car at z 250, the marker is expected at x 125 after 31 frames.
        Assert.Equal(125, Find("Marker").GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void OneStopPointIsKeptAndShown()
    {
        // Names that no longer exist return null and are dropped, so Single shows exactly one stop
        // point survives.
        GameObject[] kept = new[] { "Stop1", "Stop2", "Stop3" }.Select(Find).Where(g => g != null).ToArray();
        Assert.True(kept.Single().activeInHierarchy);
        Assert.Null(kept[0].transform.parent);
    }

    [Fact]
    public void AnyColliderOpensBothStationDoors()
    {
        // A wheel, not just the car, opens the doors, which within 30 frames reach x -3 and 3 at z
        // 500.
        Act("StationDoor OnTriggerEnter Wheel", "frames 30");
        Assert.Equal((new Vector3(-3, 0, 500), new Vector3(3, 0, 500)), (Find("DoorLeft").transform.position, Find("DoorRight").transform.position));
    }

    [Fact]
    public void TheTipAppearsOnceOnLevelOneOnly()
    {
        User.nowlevel = 2;
        Act("TipTrigger OnTriggerEnter Car");
        // On level 2 the trigger spawns no tip; on level 1 it spawns one and removes itself, so it
        // can fire only once.
        Assert.Null(Find("FirstTip(Clone)"));
        User.nowlevel = 1;
        Act("TipTrigger OnTriggerEnter Car");
        Assert.NotNull(Find("FirstTip(Clone)"));
        Assert.Null(Find("TipTrigger"));
    }

    [Fact]
    public void OnlyThePlayerEnteringPostsOutSide()
    {
        // A wheel entering leaves the referee's count at 0; only the car raises it to 1.
        Act("OutSide OnTriggerEnter Wheel");
        Assert.Equal(0, Find("Referee").GetComponent<Referee>().outSide);
        Act("OutSide OnTriggerEnter Car");
        Assert.Equal(1, Find("Referee").GetComponent<Referee>().outSide);
    }

    [Fact]
    public void TheWheelMeshTakesTheWheelsPose()
    {
        Find("Car").transform.eulerAngles = new Vector3(0, 90, 0);
        Act("frames 1");
        Transform wheel = Find("Wheel").transform, mesh = Find("WheelMesh").transform;
        // With the car turned 90 degrees the mesh must match the wheel's position and rotation,
        // here (1.5, 0, -1).
        Assert.Equal(($"{wheel.position}", $"{wheel.eulerAngles}"), ($"{mesh.position}", $"{mesh.eulerAngles}"));
        Assert.Equal("(1.5, 0, -1)", $"{mesh.position}");
    }

    [Fact]
    public void EnablingCarViewMovesTheCameraAndReadTargetReadsIt()
    {
        Act("CarView on", "frames 30");
        Assert.Equal(new Vector3(0, 3, -6), Camera.main.transform.position);
        Camera.main.transform.position = new Vector3(1, 2, 3);
        // ReadTargetCamera copies wherever the camera now is, not the view position the component
        // moved it to.
        Act("CarView ReadTargetCamera");
        Assert.Equal(new Vector3(1, 2, 3), Find("CarView").GetComponent<ShowCarCameraInfo>().targetPosition);
    }

    [Fact]
    public void SetParentLeavesThePrefabRoot()
    {
        Assert.Null(Find("Sign").transform.parent);
    }
}
