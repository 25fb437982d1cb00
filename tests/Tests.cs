/*
 * Drives the example host with typed commands, as a player would, through Play, then checks the
 * scene, the PlayerPrefs and the reported lines. Jobs plays each room's job, and Rules checks the
 * thresholds and branches under them. All tests share the static scene, PlayerPrefs and host
 * state, so parallel runs are turned off. A room command clears the scene, but PlayerPrefs keep
 * what earlier tests set. The washroom strings build on one another from Blower up to Towel, each
 * replaying from the room load.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of shared/jobs.md, played as a player would through the example host's rooms.
public class Jobs
{
    /// <summary>
    /// Each line goes through Host.Do and the replies are joined; a trailing newline adds an empty
    /// line, which gives an empty reply.
    /// </summary>
    internal static string Play(string commands) => string.Concat(commands.Split('\n').Select(Host.Do));
    /// <summary>
    /// Find gives null for a name no longer in the scene, so use Gone rather than Shown for
    /// anything destroyed.
    /// </summary>
    internal static bool Shown(string name) => GameObject.Find(name).renderer.enabled;
    internal static bool Gone(string name) => GameObject.Find(name) == null;
    /// <summary>
    /// Counts objects in the scene; a prefab, kept out of it, never counts.
    /// </summary>
    internal static int Count(string name) => Engine.scene.Count(o => o.name == name);
    /// <summary>
    /// Each pair is two moves of 30 frames: Rub(dirt1, dirt2, 5) points at each dirt five times
    /// over 300 frames.
    /// </summary>
    static string Rub(string on, string off, int times) => string.Concat(Enumerable.Repeat($"move {on}\nmove {off}\n", times));

    internal const string Blower = "room Washroom\ntap btn-blower\n";
    /// <summary>
    /// Duster(4) stops one rub short of Duster(5), which DirtAndWaterNeedFiveTouches relies on.
    /// </summary>
    internal static string Duster(int rubs) => Blower + "tap btn-tyreduster\n" + Rub("dirt1", "dirt2", rubs);
    internal static readonly string Sponge = Duster(5) + "tap btn-soap\n" + Rub("Bus", "blower(Clone)", 10);
    internal static readonly string Shower = Sponge + "tap btn-shower\ntap shower(Clone)\n";
    internal static string Towel(int rubs) => Shower + "wait 300\ntap btn-towel\n" + Rub("water", "blower(Clone)", rubs);

    [Fact]
    public void TitleScreenPlay()
    {
        // tap btnPlay is the last line; the level it asks for is not a room here, so only the
        // request shows up and the title scene stays.
        var seen = Play("room MainScreen\ntap btnPlay");
        Assert.True(Shown("play-pressed"));
        Assert.Contains("sound: MainScreen", seen);
        Assert.Contains("level: BusSelection", seen);
    }

    [Fact]
    public void InterstitialShowsOnceLoaded()
    {
        var seen = Play("room MainScreen\nwait 20");
        Assert.Contains("log: HandleInterstitialLoaded event received.", seen);
        Assert.Single(Regex.Matches(seen, "log: HandleInterstitialOpened"));
        Assert.Single(Regex.Matches(seen, "log: HandleInterstitialClosed"));
    }

    [Fact]
    public void WashroomGivesToolsInOrderThenFireworksAndNext()
    {
        Play(Blower);
        Assert.True(Gone("btn-blower"));
        Assert.False(Shown("bloweranim"));
        Assert.Equal(1, Count("blower(Clone)"));
        // Towel(5) replays the whole washroom from the room load, then waits 150 more frames.
        var seen = Play(Towel(5) + "wait 150");
        Assert.Equal(6, Regex.Matches(seen, "sound: Washroom").Count);
        Assert.InRange(Count("firework(Clone)"), 3, 4);
        seen = Play("tap btnNext");
        Assert.Contains("level: BusShine", seen);
        Assert.False(Gone("Target"));
    }

    [Fact]
    public void BlowerShowsTyreDusterHint()
    {
        Play(Blower);
        Assert.True(Shown("tyredusterAnim"));
    }

    [Fact]
    public void TyreDusterWipesBothDirts()
    {
        Play(Duster(5));
        Assert.True(Gone("dirt1") && Gone("dirt2") && Gone("tyreduster(Clone)"));
        Assert.True(Shown("soapAnim"));
    }

    [Fact]
    public void SpongeFoamsTheBus()
    {
        Play(Duster(5) + "tap btn-soap");
        Assert.True(Shown("1"));
        Play(Sponge);
        Assert.True(Shown("10") && !Shown("9") && !Shown("1"));
        Assert.True(Gone("sponge(Clone)"));
        Assert.True(Shown("showerAnim"));
        Assert.False(Shown("mud"));
    }

    [Fact]
    public void ShowerRinsesTheFoam()
    {
        Play(Sponge + "tap btn-shower");
        Assert.Equal(0, PlayerPrefs.GetInt("drops"));
        Assert.Equal(10, PlayerPrefs.GetInt("Jhag"));
        var seen = Play("tap shower(Clone)\nwait 300");
        Assert.Contains("sound: shower(Clone)", seen);
        Assert.True(Gone("shower(Clone)"));
        Assert.True(Shown("1") && Shown("towelAnim") && Shown("water"));
    }

    [Fact]
    public void WaterDropsFallCountAndGo()
    {
        Play(Shower + "wait 70");
        Assert.Equal(9, PlayerPrefs.GetInt("Jhag"));
        Assert.True(Shown("9") && !Shown("10"));
        Assert.InRange(Count("drop(Clone)"), 30, 60);
    }

    [Fact]
    public void TowelDriesTheWater()
    {
        Play(Towel(5));
        Assert.True(Gone("water") && Gone("towel(Clone)"));
        Assert.True(Shown("btnNext"));
        Assert.True(GameObject.Find("btnNext").collider2D.enabled);
    }

    [Fact]
    public void ShampooPoursTenBubbles()
    {
        Play("room Shampoo\nmove shampoo-pos");
        // The stub's Vector3 compares exactly, so the bottle must end on shampoo-pos to the last
        // bit.
        Assert.Equal(GameObject.Find("shampoo-pos").transform.position, GameObject.Find("shampoo").transform.position);
        Play("wait 120");
        Assert.Equal(10, Count("bubble(Clone)"));
        Assert.True(Gone("shampoo") && Gone("shampoo-pos"));
        Assert.True(Shown("btnSpongAnim"));
    }

    [Fact]
    public void NextButtonSounds()
    {
        Assert.Contains("sound: btnNext", Play("room BusTyre\ntap btnNext"));
    }

    [Fact]
    public void ShineRoomDrivesTheBusToTarget()
    {
        Play("room BusShine");
        // A room load plays one frame, so the rotation of 20 is already set by then.
        Assert.Equal(20, GameObject.Find("tyre1").GetComponent<Rigidbody2D>().rotation);
        Assert.Equal(20, GameObject.Find("tyre2").GetComponent<Rigidbody2D>().rotation);
        Play("wait 110");
        Assert.Equal(GameObject.Find("Target").transform.position, GameObject.Find("Bus").transform.position);
        Assert.True(Shown("btnNext"));
        Play("wait 60");
        Assert.Equal(1, Count("firework(Clone)"));
        Assert.Contains("level: BusTyre", Play("tap btnNext"));
        Assert.True(Shown("tyre8"));
    }

    [Fact]
    public void TyreRoomSavesTheChosenTyre()
    {
        var seen = Play("room BusTyre\ntap tyrechoice3");
        Assert.True(Shown("tyre3") && !Shown("tyre1") && !Shown("tyre7") && !Shown("tyre8"));
        Assert.Equal("3", PlayerPrefs.GetString("Tyre"));
        Assert.Contains("sound: Tyreroom", seen);
        Assert.True(Shown("btnNext"));
        Assert.Contains("level: Gameover", Play("tap btnNext"));
    }

    [Fact]
    public void LogoRoomSavesTheChosenLogo()
    {
        // Prefs set before the room load are already there when its Start runs.
        Play("pref Tyre 4\npref car 2\nroom Logoroom");
        Assert.True(Shown("tyre4") && !Shown("tyre2"));
        var seen = Play("tap logochoice2");
        Assert.True(Shown("logo2") && !Shown("logo1"));
        Assert.Equal("2", PlayerPrefs.GetString("Logo"));
        Assert.Contains("sound: Logoroom", seen);
        Assert.True(Shown("btnNext"));
        Assert.Contains("level: Car2Gameover", Play("tap btnNext"));
    }
}

// The rules and branches that the jobs rest on.
public class Rules
{
    [Fact]
    public void WashroomButtonOutOfOrderDoesNothing()
    {
        var seen = Jobs.Play("room Washroom\ntap btn-soap");
        Assert.False(Jobs.Gone("btn-soap"));
        Assert.Equal(0, Jobs.Count("sponge(Clone)"));
        Assert.DoesNotContain("sound:", seen);
    }

    [Fact]
    public void DirtAndWaterNeedFiveTouches()
    {
        Jobs.Play(Jobs.Duster(4));
        Assert.False(Jobs.Gone("dirt1") || Jobs.Gone("dirt2"));
        Jobs.Play(Jobs.Towel(4));
        Assert.False(Jobs.Gone("water"));
        Assert.False(Jobs.Shown("btnNext"));
    }

    [Fact]
    public void FoamStepsDownOnlyAtThirtyDropsAndNeverBelowOne()
    {
        Jobs.Play(Jobs.Shower);
        // Steps one frame at a time until drops reaches 29, for at most 100 frames, so the
        // following frame can be checked on its own.
        for (int frame = 0; frame < 100 && PlayerPrefs.GetInt("drops") < 29; frame++) Jobs.Play("wait 1");
        Assert.Equal(29, PlayerPrefs.GetInt("drops"));
        Assert.Equal(10, PlayerPrefs.GetInt("Jhag"));
        Jobs.Play("wait 1");
        Assert.Equal(9, PlayerPrefs.GetInt("Jhag"));
        // Sets Jhag straight to 1 rather than playing down to it.
        PlayerPrefs.SetInt("Jhag", 1);
        Jobs.Play("wait 50");
        Assert.Equal(1, PlayerPrefs.GetInt("Jhag"));
        Assert.True(PlayerPrefs.GetInt("drops") > 30);
    }

    [Fact]
    public void LogoRoomLevelFollowsTheCar()
    {
        Jobs.Play("pref Tyre 2\nroom Logoroom\ntap logochoice1");
        Assert.Contains("level: Car1Gameover", Jobs.Play("pref car 1\ntap btnNext"));
        // Car1Gameover is not a room, so the scene stayed after the first tap and btnNext can be
        // tapped again under a new car pref.
        Assert.DoesNotContain("level:", Jobs.Play("pref car 3\ntap btnNext"));
    }

    [Fact]
    public void OnlyBusTwoSwapsTheSprite()
    {
        foreach (var room in new[] { "Washroom", "BusShine", "BusTyre" })
            foreach (var (bus, sprite) in new[] { ("2", "bus2"), ("1", "bus") })
            {
                // Every room command clears the scene, so Find sees only the bus of this load.
                Jobs.Play($"pref Bus {bus}\nroom {room}");
                Assert.Equal(sprite, GameObject.Find("Bus").GetComponent<SpriteRenderer>().sprite.name);
            }
    }
}
