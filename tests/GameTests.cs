/*
 * Drives the Game scene through the host's commands and checks speeds, spawning, scoring, lane
 * changes and crashes. It reads positions, static fields and prefs after whole frames. Speed
 * checks compare movement per frame with a speed times the fixed Time.deltaTime of 0.02.
 * CreateMap.score, MoveMap.speed and PlayerLose.lose are static, so every test loads the scene
 * first and sets the score itself where it matters.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : HostTest
{
    /// <summary>
    /// This is null once the player is destroyed or inactive, since Find skips both.
    /// </summary>
    static GameObject Player
    {
        get { return GameObject.Find("Player"); }
    }

    // A car of the Level's own prefabs, placed as Level places them.
    static GameObject Spawn(string name, float x)
    {
        // The copy takes the first car prefab and sits in the middle lane at z -20 and height
        // 0.35. Renaming it lets host commands find it by name.
        GameObject car = UnityEngine.Object.Instantiate(Get<Level>("Level").Cars[0], new Vector3(x, 0.35f, -20), Quaternion.identity);
        car.name = name;
        return car;
    }

    /// <summary>
    /// Returns the distance moved toward negative x in one frame; for example, a speed of 25 gives
    /// 25 * 0.02 = 0.5.
    /// </summary>
    static float Step(GameObject o)
    {
        float x = o.transform.position.x;
        Run("frames 1");
        return x - o.transform.position.x;
    }

    static bool Lane(float z)
    {
        // The lanes are at z -13, -20 and -27, with a tolerance of 0.5.
        return new[] { -13f, -20f, -27f }.Any(lane => Math.Abs(z - lane) <= 0.5f);
    }

    [Fact]
    public void TheRoadScrollsCountsAndStopsOnALoss()
    {
        // 500 frames are ten seconds at 0.02 each.
        Run("scene Game", "frames 500");
        Assert.True(CreateMap.score >= 4);
        Assert.Contains(Engine.objects, o => o.name == "Road(Clone)" && o.transform.position.x > 0);
        int score = CreateMap.score;
        // A hit with a single name pairs that object with Player.
        Run("hit DeadBlock(Clone)", "frames 500");
        Assert.Equal(score, CreateMap.score);
        Assert.Equal(0, MoveMap.speed);
    }

    /// <summary>
    /// The rows come in pairs at the edges of each score band. For example, scores 6 and 15 both
    /// expect road 28 and car 65, a step of 65 * 0.02 = 1.3 checked to three decimals.
    /// </summary>
    [Theory]
    [InlineData(5, 25, 50)]
    [InlineData(6, 28, 65)]
    [InlineData(15, 28, 65)]
    [InlineData(16, 35, 75)]
    [InlineData(45, 35, 75)]
    [InlineData(46, 37, 90)]
    [InlineData(70, 37, 90)]
    [InlineData(71, 45, 100)]
    public void SpeedsFollowTheScore(int score, float road, float car)
    {
        Run("scene Game", "frames 5");
        GameObject near = Spawn("Near", 0);
        CreateMap.score = score;
        Run("frames 2");
        Assert.Equal(car * Time.deltaTime, Step(near), 3);
        Assert.Equal(road, MoveMap.speed);
    }

    [Fact]
    public void ACarFarAheadKeepsTheRoadSpeedAndALossStopsIt()
    {
        Run("scene Game", "frames 5");
        // A car 30 ahead is expected to move at the road speed of 25 rather than a car speed, and
        // to stop once the player crashes.
        GameObject far = Spawn("Far", 30);
        Run("frames 2");
        Assert.Equal(25 * Time.deltaTime, Step(far), 3);
        Run("hit DeadBlock(Clone)");
        Assert.Equal(0, Step(far));
        Assert.Equal(0, MoveMap.speed);
    }

    [Fact]
    public void TrafficHitsAndLeavesTheRoad()
    {
        Run("scene Game", "frames 1");
        // Old starts beyond the -100 removal point and must vanish. Hit must survive touching the
        // plane but not a DeadBlock. Struck, hit by the player, must get an upward force of 150
        // and turn kinematic.
        GameObject struck = Spawn("Struck", 0), hit = Spawn("Hit", 20), old = Spawn("Old", -101);
        Run("frames 1", "hit Hit plane", "frames 10");
        Assert.False(hit == null);
        Assert.True(old == null);
        Run("hit Hit DeadBlock(Clone)", "hit Struck", "frames 10");
        Assert.True(hit == null);
        Assert.False(struck == null);
        Assert.Equal(150, struck.GetComponent<Rigidbody>().force.y);
        Assert.True(struck.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void LevelLaysBarriersCarsAndFastCarsInTheLanes()
    {
        Run("scene Game", "pref Map 1");
        var seen = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 3000; i++)
        {
            Run("frames 1");
            // Road pieces are left out; every other clone must sit in a lane at its height, 1.7
            // for coins and 0.35 otherwise.
            foreach (GameObject o in Engine.objects.Where(o => o.name.EndsWith("(Clone)") && o.name != "Road(Clone)"))
            {
                // The first three letters tell the kinds apart: Car, Coi, Dea and Fas.
                seen.Add(o.name.Substring(0, 3));
                Assert.True(Lane(o.transform.position.z), o.name + " at " + o.transform.position);
                Assert.Equal(o.name == "Coin(Clone)" ? 1.7f : 0.35f, o.transform.position.y);
            }
        }
        Assert.Equal(new[] { "Car", "Coi", "Dea", "Fas" }, seen.OrderBy(n => n));
    }

    [Theory]
    [InlineData(1, 0, 2)]
    [InlineData(2, 3, 5)]
    [InlineData(3, 6, 8)]
    public void TheMapPicksItsCars(int map, int first, int last)
    {
        Run("scene Game", "pref Map " + map);
        int cars = 0;
        for (int i = 0; i < 3000; i++)
        {
            Run("frames 1");
            foreach (GameObject o in Engine.objects.Where(o => o.name.StartsWith("Car") && o.name.EndsWith("(Clone)")))
            {
                // The digit after "Car" is the prefab index; Car4(Clone), for example, gives 4. It
                // must fall in the map's range: 0 to 2 for map 1, 3 to 5 for map 2 and 6 to 8 for
                // map 3. FastCar clones start with Fas and are not counted.
                Assert.InRange(o.name[3] - '0', first, last);
                cars++;
            }
        }
        Assert.True(cars > 0);
    }

    [Fact]
    public void CoinsOnlyAtANonzeroMultipleOfDel()
    {
        Run("scene Game", "frames 1");
        Assert.DoesNotContain(Engine.objects, o => o.name == "Coin(Clone)");
        for (int i = 0; i < 1000; i++)
        {
            // The score is reset before each frame so it holds steady. At 7, no coin may appear in
            // 1000 frames; at 12, one must.
            CreateMap.score = 7;
            Run("frames 1");
        }
        Assert.DoesNotContain(Engine.objects, o => o.name == "Coin(Clone)");
        for (int i = 0; i < 1000; i++)
        {
            CreateMap.score = 12;
            Run("frames 1");
        }
        Assert.Contains(Engine.objects, o => o.name == "Coin(Clone)");
    }

    [Fact]
    public void ATapMovesThePlayerOneLane()
    {
        // x 100 is left of 540, so z goes from -20 to -20 + 7 = -13. x 1000 is right of it, which
        // takes z back to -20.
        Run("scene Game", "frames 1", "click Click 100");
        Assert.Equal(-13, Player.transform.position.z);
        Run("click Click 1000");
        Assert.Equal(-20, Player.transform.position.z);
    }

    [Fact]
    public void TapsStopAtTheOuterLanesAndAfterACrash()
    {
        // A second left tap would reach -6 and is refused. From -13, three right taps reach -20
        // and -27, and the third would reach -34 and is refused.
        Run("scene Game", "frames 1", "click Click 100", "click Click 100");
        Assert.Equal(-13, Player.transform.position.z);
        Run("click Click 1000", "click Click 1000", "click Click 1000");
        Assert.Equal(-27, Player.transform.position.z);
        // After the crash, a tap changes nothing.
        Run("hit DeadBlock(Clone)", "click Click 100");
        Assert.Equal(-27, Player.transform.position.z);
    }

    [Fact]
    public void ACrashIntoACarEndsTheRun()
    {
        Run("scene Game", "pref Music on", "frames 1");
        Spawn("Rival", -38);
        Run("hit Rival");
        Assert.True(PlayerLose.lose);
        Assert.Equal(1, PlayerPrefs.GetInt("CarsBrake"));
        Assert.False(Get<ControllerCar>("Click").enabled);
        Assert.False(Get<AudioSource>("Click").isPlaying);
        Assert.True(Get<AudioSource>("PlayerMusicBrake(Clone)").isPlaying);
        Assert.Equal(150, Get<Rigidbody>("Player").force.y);
        Assert.Equal("(-38, 2.56, -20)", GameObject.Find("poof(Clone)").transform.position.ToString());
        // Sixty frames are 1.2 seconds, by which time the poof must be gone.
        Run("frames 60");
        Assert.Null(GameObject.Find("poof(Clone)"));
    }

    [Fact]
    public void ThePlaneIsNoCrashAndABlockIsNoCarBrake()
    {
        Run("scene Game", "frames 1", "hit plane");
        Assert.False(PlayerLose.lose);
        Run("hit DeadBlock(Clone)");
        Assert.True(PlayerLose.lose);
        Assert.Equal(0, PlayerPrefs.GetInt("CarsBrake"));
    }

    [Fact]
    public void TheTwentyFifthCarCrashUnlocksCarCrashOnce()
    {
        Run("scene Game", "pref CarsBrake 24", "frames 1");
        Spawn("Rival", -38);
        // The second hit in the same run must not count: 24 becomes 25 and CarCrash unlocks. A
        // later run that reaches 26 adds nothing to the unlocked list.
        Run("hit Rival", "hit Rival");
        Assert.Equal(25, PlayerPrefs.GetInt("CarsBrake"));
        Assert.Equal(new[] { "CarCrash" }, Unlocked);
        Run("scene Game", "frames 1");
        Spawn("Rival", -38);
        Run("hit Rival");
        Assert.Equal(26, PlayerPrefs.GetInt("CarsBrake"));
        Assert.Equal(new[] { "CarCrash" }, Unlocked);
    }

    [Fact]
    public void TheLosePanelShowsAfterACrash()
    {
        Run("scene Game", "frames 1");
        GameObject panel = Get<MenuLose>("MenuLose").PanelLose;
        Assert.False(panel.activeSelf);
        Run("hit DeadBlock(Clone)", "frames 1");
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void CloudsBobWithinFiveUnits()
    {
        Run("scene Game");
        Transform cloud = GameObject.Find("Cloud").transform;
        float low = 30, high = 30;
        // 600 frames are twelve seconds, in which the cloud must reach 25 and 35, five either side
        // of its start at 30.
        for (int i = 0; i < 600; i++)
        {
            Run("frames 1");
            low = Math.Min(low, cloud.position.y);
            high = Math.Max(high, cloud.position.y);
        }
        Assert.InRange(low, 24.9f, 25.1f);
        Assert.InRange(high, 34.9f, 35.1f);
    }
}
