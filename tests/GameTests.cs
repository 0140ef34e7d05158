/*
 * Each test sends command lines through Play.Do, such as "wait" seconds, "key", "drag", "press",
 * "release", "mouse", or an object name followed by a method. Console.Out is captured, so
 * Application.Quit, Application.OpenURL, ad lines and the throttle lock message can be checked as
 * text. Objects are looked up by name in PlayerLoop.objects and judged by activeSelf, text, sprite
 * or position. Level leads into a level, and Arrive, StopAt and PassThrough then drive between
 * stations placed every 300 units. Level tests send "Train Preplabtny" to close the briefing and
 * show the HUD.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static System.FormattableString;

// The game keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scenes of examples/Play as a player does: typed commands and frames.
public class GameTests
{
    /// <summary>
    /// Cleared at the start of every Run, so Run returns only what its own commands printed.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. Nextbtn and
    /// Time.timeScale can be left changed by an earlier Next or pause. Zeroing Level2 to Level15
    /// makes every lock show again.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        // Discarded by default; the PointerButton test swaps in its own writer to read direction
        // messages.
        Console.SetError(TextWriter.Null);
        GroundController.Nextbtn = false;
        Time.timeScale = 1;
        for (int n = 2; n <= 15; n++) PlayerPrefs.SetInt("Level" + n, 0);
        Play.Start();
    }

    /// <summary>
    /// Feeds the lines to Play.Do in order and returns only the console text they produced.
    /// </summary>
    string Run(params string[] lines)
    {
        output.GetStringBuilder().Clear();
        foreach (var line in lines) Play.Do(line);
        return output.ToString();
    }

    // Runs frames until the condition holds, for a minute at most.
    static void Until(Func<bool> condition)
    {
        // 3600 frames make the minute at 60 frames a second; a condition that already holds runs
        // no frame.
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < 3600, "not within a minute");
            PlayerLoop.Frame();
        }
    }

    /// <summary>
    /// Find gives null for a missing name, which Shows turns into false; TextOf and Z throw
    /// instead.
    /// </summary>
    static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.name == name);
    static bool Shows(string name) => Find(name)?.activeSelf == true;
    static string TextOf(string name) => Find(name).GetComponent<Text>().text;
    static float Z(string name) => Find(name).transform.position.z;

    // From the start screen into a level; returns on the frame that loads it.
    void Level(string button, string train = "Bus")
    {
        // "wait 2" covers the start screen's delay, and the extra Frame runs the load that the
        // level button requests.
        Run("wait 2", "Menu playbutn", "Menu " + train, "Menu LevelBtnClick " + button);
        PlayerLoop.Frame();
    }

    // Drives at a quarter throttle to that station's stop zone and stops there.
    void Arrive(int station) => Run("HUD MpveForward", "drag Throttle 0.25",
        Invariant($"wait {(300 * station - 4 - Z("Train")) / 30}"), "HUD MpveNo", "wait 1");

    // Arrives and stays more than 3 s.
    void StopAt(int station, bool doors = false)
    {
        // At a quarter throttle the train moves 30 units a second and aims 4 short of station ×
        // 300. From z = 0, Arrive(1) waits 296 / 30 ≈ 9.87 s, releases the throttle and rests 1 s.
        Arrive(station);
        // The first DoorClosebtn opens the doors and the second closes them after 3 s; without
        // doors the train rests 4 s in all, counting Arrive's second.
        if (doors) Run("Train DoorClosebtn", "wait 3", "Train DoorClosebtn", "wait 0.5");
        else Run("wait 3");
    }

    // Drives through that station at half throttle without stopping, until past its here zone.
    void PassThrough(int station) =>
        Run("HUD MpveForward", "drag Throttle 0.5", Invariant($"wait {(300 * station + 60 - Z("Train")) / 60}"));

    /// <summary>
    /// Scene 0 holds until 2 s have passed, then the menu, scene 1, shows only PlayPanel of its
    /// panels.
    /// </summary>
    [Fact]
    public void StartScreenGoesOnToTheMenuAfterTwoSeconds()
    {
        Run("wait 1.9");
        Assert.Equal(0, Application.loadedLevel);
        Run("wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(Shows("PlayPanel"));
        foreach (var panel in new[] { "TrainPanel", "LevelSelPanel", "QuitPanel", "LoadingPanel", "DPanel", "BPanel", "SPanel" })
            Assert.False(Shows(panel), panel);
    }

    /// <summary>
    /// Both back buttons on the train panel return to PlayPanel, and each group button replaces the
    /// level selection with its own panel.
    /// </summary>
    [Fact]
    public void MenuButtonsOpenAndCloseTheirPanels()
    {
        Run("wait 2", "Menu playbutn");
        Assert.True(Shows("TrainPanel") && !Shows("PlayPanel"));
        Run("Menu bacckbtn");
        Assert.True(Shows("PlayPanel") && !Shows("TrainPanel"));
        Run("Menu playbutn", "Menu trainback");
        Assert.True(Shows("PlayPanel") && !Shows("TrainPanel"));
        Run("Menu playbutn", "Menu Truck");
        Assert.True(Shows("LevelSelPanel") && !Shows("TrainPanel"));
        Run("Menu levelselback");
        Assert.True(Shows("TrainPanel") && !Shows("LevelSelPanel"));
        foreach (var group in new[] { "D", "B", "S" })
        {
            Run("Menu Truck", $"Menu {group}level");
            Assert.True(Shows(group + "Panel") && !Shows("LevelSelPanel"), group);
        }
    }

    /// <summary>
    /// The Bus at full throttle reads 100; a second run picks Trucki and checks its sprite.
    /// </summary>
    [Fact]
    public void ChosenTrainSetsTheSpeedFactorAndTheSprite()
    {
        Level("D1", "Bus");
        Run("Train Preplabtny", "HUD MpveForward", "drag Throttle 1", "wait 0.1");
        Assert.Equal("100", TextOf("Speed"));
        // Back to the start screen, so Level can run again in the same test.
        Play.Start();
        Level("D1", "Trucki");
        Assert.Equal("trucki", Find("Rotating").GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void LevelButtonSetsTheLevelAndLoadsItsGroupScene()
    {
        // X3 names no level, so nothing loads; B3 sets level 8, shows the loading panel and
        // reaches scene 3 within 0.1 s.
        Run("wait 2", "Menu playbutn", "Menu Truck", "Menu Blevel", "Menu LevelBtnClick X3", "wait 0.1");
        Assert.True(Application.loadedLevel == 1 && !Shows("LoadingPanel"));
        Run("Menu LevelBtnClick B3");
        Assert.True(MainMenu.levelNum == 8 && Shows("LoadingPanel"));
        Run("wait 0.1");
        Assert.Equal(3, Application.loadedLevel);
    }

    /// <summary>
    /// With one key LevelN set, only LockN hides: for n = 5, Level4 returns to 0 and Level5 = 5, so
    /// locks 2–4 and 6–15 show.
    /// </summary>
    [Fact]
    public void EachStoredLevelKeyHidesItsOwnLock()
    {
        Run("wait 2");
        Assert.All(Enumerable.Range(2, 14), n => Assert.True(Shows("Lock" + n)));
        for (int n = 2; n <= 15; n++)
        {
            // Clears the previous round's key; the first round writes Level1, outside the checked
            // range.
            PlayerPrefs.SetInt("Level" + (n - 1), 0);
            PlayerPrefs.SetInt("Level" + n, n);
            Play.Start();
            Run("wait 2");
            Assert.Equal(Enumerable.Range(2, 14).Where(m => m != n), Enumerable.Range(2, 14).Where(m => Shows("Lock" + m)));
        }
    }

    /// <summary>
    /// The setting toggles only between 0 and 1, pausing audio at 0; another value, here 5, is left
    /// as it is.
    /// </summary>
    [Fact]
    public void ToggleSoundFlipsOnlyZeroAndOne()
    {
        Run("wait 2");
        PlayerPrefs.SetInt("SoundSettings", 0);
        AudioListener.pause = true;
        Run("Menu ToggleSound");
        Assert.True(PlayerPrefs.GetInt("SoundSettings") == 1 && !AudioListener.pause);
        Run("Menu ToggleSound");
        Assert.True(PlayerPrefs.GetInt("SoundSettings") == 0 && AudioListener.pause);
        PlayerPrefs.SetInt("SoundSettings", 5);
        Run("Menu ToggleSound");
        Assert.True(PlayerPrefs.GetInt("SoundSettings") == 5 && AudioListener.pause);
    }

    /// <summary>
    /// On the menu, Escape opens and closes the quit panel; Yes appears as Application.Quit in the
    /// output.
    /// </summary>
    [Fact]
    public void QuitPanelOpensAndClosesAndYesQuits()
    {
        Run("wait 2", "key Escape");
        Assert.True(Shows("QuitPanel"));
        Run("key Escape");
        Assert.False(Shows("QuitPanel"));
        Run("Menu Quit");
        Assert.True(Shows("QuitPanel") && !Shows("PlayPanel"));
        Run("Menu No");
        Assert.False(Shows("QuitPanel"));
        Assert.Contains("Application.Quit", Run("Menu Yes"));
    }

    /// <summary>
    /// The four link buttons must open four different https pages.
    /// </summary>
    [Fact]
    public void StoreLinksOpenTheirOwnPages()
    {
        var pages = Run("wait 2", "Menu more", "Menu RATEUS", "Menu buslink", "Menu trucklink")
            .Split('\n').Where(l => l.StartsWith("Application.OpenURL: https://"));
        Assert.Equal(4, pages.Distinct().Count());
    }

    [Theory]
    [InlineData("D1", "briefing1", "Station 1,Station 2,Station 3,Station 4")]
    [InlineData("D4", "briefing4", "Station 2,Station 4")]
    [InlineData("D5", "briefing5", "Station 2,Station 4,Station 6")]
    public void BriefingShowsTheLevelsStationsUntilPlay(string button, string sprite, string stations)
    {
        Level(button);
        Assert.Equal(sprite, Find("Briefing").GetComponent<Image>().sprite.name);
        Assert.Equal(stations, string.Join(",", Find("Briefing").GetComponents<Text>().Select(t => t.text).Where(t => t != "")));
        Assert.False(Shows("HUD"));
        Run("Train Preplabtny");
        Assert.True(!Shows("Briefing") && Shows("HUD") && Shows("Throttle") && Shows("StationName"));
    }

    /// <summary>
    /// Throttle 0.5 moves the train 60 units in 1 s and reads 50. Releasing drains 1 a second, 0.5
    /// to 0.25 in 0.25 s. One 1/60 s frame of brake removes 1/6.
    /// </summary>
    [Fact]
    public void ScrollbarDrivesTheTrainAndDrains()
    {
        Level("D1");
        Run("Train Preplabtny", "HUD MpveForward", "drag Throttle 0.5", "wait 1");
        Assert.Equal(60, Z("Train"), 1);
        Assert.Equal("50", TextOf("Speed"));
        Assert.InRange(Find("Needle").transform.rotation.z, -0.43, -0.3);
        Run("HUD MpveNo", "wait 0.25");
        Assert.Equal(0.25, Find("Throttle").GetComponent<Scrollbar>().value, 2);
        Run("HUD Break", "wait 0.0167");
        Assert.Equal(0.25 - 1 / 6.0, Find("Throttle").GetComponent<Scrollbar>().value, 2);
    }

    /// <summary>
    /// After a full door cycle at station 1, passing it raises no missed stop; driving through
    /// station 2 shows StopMissed.
    /// </summary>
    [Fact]
    public void StationStopOpensAndClosesTheDoors()
    {
        Level("D1");
        Run("Train Preplabtny");
        Arrive(1);
        Assert.Equal("Open Door", TextOf("StationText"));
        Run("Train DoorClosebtn", "wait 0.1");
        // While the doors are open, a throttle drag only prints the lock message.
        Assert.Contains("Throttle is locked", Run("drag Throttle 0.5"));
        Run("wait 2");
        Assert.True(TextOf("Pickups") == "200" && TextOf("Drops") == "200" && TextOf("StationText") == "Colse Door");
        Run("Train DoorClosebtn");
        Assert.Equal("Go To", TextOf("StationText"));
        Run("wait 1");
        // Half throttle is 60 units a second, run on to z = 360, 60 past the station.
        PassThrough(1);
        Assert.True(TextOf("StationText") == "Station 2" && !Shows("StopMissed"));
        PassThrough(2);
        Assert.True(Shows("StopMissed"));
    }

    /// <summary>
    /// Level one wins on its fourth stop, without doors. The win panel follows 2 s after Level2
    /// becomes 2, and the ad 0.25 s later stops time. After that, neither pause route opens the
    /// pause panel.
    /// </summary>
    [Fact]
    public void FourStationsWinLevelOneAndThenNothingPauses()
    {
        Level("D1");
        Run("Train Preplabtny");
        for (int station = 1; station <= 3; station++) StopAt(station);
        Assert.False(Shows("WinPanel"));
        Run("HUD MpveForward", "drag Throttle 0.25");
        // Braking on the frame the key is written, the panel is still hidden 1.95 s later and
        // shown at 2 s.
        Until(() => PlayerPrefs.GetInt("Level2") == 2);
        Run("HUD Break", "wait 1.95");
        Assert.False(Shows("WinPanel"));
        Run("wait 0.05");
        Assert.True(Shows("WinPanel") && Time.timeScale == 1);
        Assert.Contains("Ad: Unity Ads and AdMob", Run("wait 0.25"));
        Assert.Equal(0, Time.timeScale);
        Run("Train PausButton", "key Escape");
        Assert.False(Shows("PausePanel"));
    }

    /// <summary>
    /// Resting only Arrive's 1 s at station 1 ends the level 1 s after the display turns to Station
    /// 2, with time stopped.
    /// </summary>
    [Fact]
    public void LeavingAStopTooSoonEndsLevelOne()
    {
        Level("D1");
        Run("Train Preplabtny");
        Arrive(1);
        Run("HUD MpveForward", "drag Throttle 0.25");
        Until(() => TextOf("StationText") == "Station 2");
        Run("wait 0.95");
        Assert.False(Shows("GameoverPanel"));
        Run("wait 0.05");
        Assert.True(Shows("GameoverPanel") && Time.timeScale == 0);
    }

    /// <summary>
    /// With Trucki, throttle 0.78 reads 98 and play goes on; 0.82 passes 100 and ends it.
    /// </summary>
    [Fact]
    public void LevelThreeEndsOverAShownSpeedOfOneHundred()
    {
        Level("D3", "Trucki");
        Run("Train Preplabtny", "HUD MpveForward", "drag Throttle 0.78", "wait 1.1");
        Assert.True(TextOf("Speed") == "98" && !Shows("GameoverPanel"));
        Run("drag Throttle 0.82", "wait 1.1");
        Assert.True(Shows("GameoverPanel"));
    }

    /// <summary>
    /// Button then resume, or Escape twice, each stop and then restore both time and audio.
    /// </summary>
    [Fact]
    public void PauseStopsTimeAndSoundUntilResumed()
    {
        Level("D1");
        Run("Train Preplabtny");
        foreach (var (pause, resume) in new[] { ("Train PausButton", "Train ReumeButton"), ("key Escape", "key Escape") })
        {
            Run(pause);
            Assert.True(Shows("PausePanel") && Time.timeScale == 0 && AudioListener.pause, pause);
            Run(resume);
            Assert.True(!Shows("PausePanel") && Time.timeScale == 1 && !AudioListener.pause, resume);
        }
    }

    /// <summary>
    /// Retry from the pause menu reloads scene 2 at its briefing with time running again; menu
    /// returns to scene 0.
    /// </summary>
    [Fact]
    public void RetryReloadsTheLevelAndMenuGoesToTheStart()
    {
        Level("D1");
        Run("Train Preplabtny", "Train PausButton", "Train Retry", "wait 0.0167");
        Assert.True(Application.loadedLevel == 2 && Shows("Briefing") && Time.timeScale == 1);
        Run("Train menu", "wait 0.0167");
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Next reloads the menu onto the panel of the following level's group: D4 stays in D, D5 moves
    /// to B, B5 to S.
    /// </summary>
    [Theory]
    [InlineData("D4", "DPanel")]
    [InlineData("D5", "BPanel")]
    [InlineData("B5", "SPanel")]
    public void NextReopensTheMenuOnTheNextLevelsGroup(string button, string panel)
    {
        Level(button);
        Run("Train next", "wait 0.0167");
        Assert.True(Application.loadedLevel == 1 && Shows(panel) && !Shows("PlayPanel"));
    }

    /// <summary>
    /// The scene list is replaced by one that builds a lone StationName with Stationtext, its
    /// private enabletime set to 2 s by reflection. The object hides 2 s after each activation, not
    /// only the first.
    /// </summary>
    [Fact]
    public void StationtextHidesItsObjectEachTimeItIsSwitchedOn()
    {
        GameObject text = null;
        PlayerLoop.scenes = new Action[] { () =>
        {
            text = new GameObject("StationName");
            typeof(Stationtext).GetField("enabletime", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(text.AddComponent<Stationtext>(), 2f);
        } };
        Application.LoadLevel(0);
        PlayerLoop.Frame();
        Run("wait 1.9");
        Assert.True(text.activeSelf);
        Run("wait 0.1");
        Assert.False(text.activeSelf);
        Run("wait 1");
        // Reactivating starts a fresh 2 s count: still shown after 1.9 s, hidden at 2 s.
        text.SetActive(true);
        Run("wait 1.9");
        Assert.True(text.activeSelf);
        Run("wait 0.1");
        Assert.False(text.activeSelf);
    }

    /// <summary>
    /// At full throttle, each 50 units the train passes moves one road piece forward by 100, Road2
    /// then Road1 in turn.
    /// </summary>
    [Fact]
    public void RoadPiecesLeapfrogAtEachHalfLengthMark()
    {
        Level("D1");
        Run("Train Preplabtny", "HUD MpveForward", "drag Throttle 1");
        foreach (var (mark, road1, road2) in new[] { (50, 0, 100), (100, 100, 100), (150, 100, 200), (200, 200, 200) })
        {
            Until(() => Z("Train") > mark);
            // One more frame lets the roads respond to the crossing just seen.
            PlayerLoop.Frame();
            Assert.Equal((road1, road2), ((int)Z("Road1"), (int)Z("Road2")));
        }
    }

    /// <summary>
    /// The first car appears at 5 s at (4, 0, 600) and moves below z 600. It honks once between
    /// 11.5 s and 12 s, is gone by 15 s, and a new one exists by 34.9 s.
    /// </summary>
    [Fact]
    public void TrafficSpawnsAheadAndHonksOnceBeforeItGoes()
    {
        Level("D1");
        Run("wait 4.9");
        Assert.Null(Find("Car(Clone)"));
        Run("wait 0.1");
        var car = Find("Car(Clone)");
        Assert.Equal(new[] { 4f, 0, 600 }, new[] { car.transform.position.x, car.transform.position.y, car.transform.position.z });
        // Held before the car is destroyed, so its played list can still be read afterwards.
        var horn = car.GetComponent<AudioSource>();
        Run("wait 6.5");
        Assert.True(Z("Car(Clone)") < 600 && horn.played.IsEmpty);
        Run("wait 0.5");
        Assert.Single(horn.played, c => c.name == "horn");
        Run("wait 3");
        Assert.True(Find("Car(Clone)") == null && horn.played.Count == 1);
        Run("wait 19.9");
        Assert.NotNull(Find("Car(Clone)"));
    }

    /// <summary>
    /// The menu's coin text reads 0 at 2.45 s, lies between 0 and 100 at 3 s, and reaches 100 by 4
    /// s.
    /// </summary>
    [Fact]
    public void CoinCounterShowsZeroThroughTheDelayThenCountsUp()
    {
        Run("wait 2.45");
        Assert.Equal("0", TextOf("PlayPanel"));
        Run("wait 0.55");
        Assert.InRange(int.Parse(TextOf("PlayPanel")), 1, 99);
        Run("wait 1");
        Assert.Equal("100", TextOf("PlayPanel"));
    }

    /// <summary>
    /// Seven speedups pass 1.1, equal the slider and raise engine pitch above 1. Then 0.05 s of
    /// brake leaves 7/6 − 1, and 0.25 s reaches 0.
    /// </summary>
    [Fact]
    public void RotatingSpeedsUpBrakesAndHonks()
    {
        Level("D1", "Truck");
        var rotating = Find("Rotating").GetComponent<Rotating>();
        Assert.Equal("truck", Find("Rotating").GetComponent<SpriteRenderer>().sprite.name);
        Run(Enumerable.Repeat("Rotating speedup", 7).Append("wait 0.1").ToArray());
        var engine = Find("Rotating").GetComponent<AudioSource>();
        Assert.True(rotating.speed > 1.1 && rotating.speed == rotating.slider.value && engine.isPlaying && engine.pitch > 1);
        Run("Rotating Break", "wait 0.05");
        Assert.Equal(7 / 6.0 - 1, rotating.speed, 2);
        Assert.True(Find("Brake").GetComponent<AudioSource>().isPlaying);
        Run("wait 0.2");
        Assert.Equal(0, rotating.speed);
        Run("Rotating speedup", "wait 0.0167");
        // While braked, speedup stops copying the slider into speed; NoBreak brings that back.
        Assert.NotEqual(rotating.slider.value, rotating.speed);
        Run("Rotating NoBreak", "Rotating speedup", "wait 0.0167");
        Assert.Equal(rotating.slider.value, rotating.speed);
        Run("Rotating baja");
        Assert.True(Find("Horn").GetComponent<AudioSource>().isPlaying);
    }

    /// <summary>
    /// One second of speedup gives 2/60, shows 3 and lifts the knob to y −218. Half a second of
    /// slowdown gives 1/60. The emergency brake returns speed, knob and needle to rest within 0.2
    /// s.
    /// </summary>
    [Fact]
    public void TrainControlSpeedsUpSlowsAndBrakes()
    {
        Level("D1");
        Run("TrainControl TrainSpeedUp", "wait 1");
        Assert.Equal(2 / 60.0, TrainControl.speed, 3);
        Assert.True(TextOf("TrainControl") == "3" && Find("ControlNeedle").transform.rotation.z < 0);
        Assert.Equal(-218, Find("Knob").transform.position.y, 0);
        Run("TrainControl TrainSpeedDown", "wait 0.5");
        Assert.Equal(1 / 60.0, TrainControl.speed, 3);
        Run("TrainControl EmergencyBreak", "wait 0.2");
        Assert.True(TrainControl.speed == 0 && Find("Knob").transform.position.y == -220);
        Assert.Equal(0, Find("ControlNeedle").transform.rotation.z, 3);
    }

    [Fact]
    public void PointerButtonHoldsWhilePressedAndTellsTheMouseDirection()
    {
        var log = new StringWriter();
        Console.SetError(log);
        Level("D1");
        var button = Find("Knob").GetComponent<PointerButton>();
        Run("press Knob 10 30");
        Assert.True(button.MoveForward);
        Run("release Knob");
        Assert.False(button.MoveForward);
        // After the press at y 30, moving to 50 logs Forward and moving on to 20 logs Backward.
        Run("mouse 10 50", "wait 0.0167");
        Assert.EndsWith("Forward\n", log.ToString());
        Run("mouse 10 20", "wait 0.0167");
        Assert.EndsWith("Backward\n", log.ToString());
    }

    /// <summary>
    /// TrainSpeed stays at z = 0 until SpeedUp; one second after it, the slider has fallen from 0.5
    /// to 0.25.
    /// </summary>
    [Fact]
    public void TrainSpeedStaysStillUntilSpedUp()
    {
        Level("D1");
        Run("wait 1");
        Assert.Equal(0, Z("TrainSpeed"));
        Run("drag TrainSpeedSlider 0.5", "TrainSpeed SpeedUp", "wait 1");
        Assert.True(Z("TrainSpeed") > 0);
        Assert.Equal(0.25, Find("TrainSpeedSlider").GetComponent<Slider>().value, 2);
        // Speed stops at the slider's 1 going up and at 0 coming down.
        Run("wait 4");
        var z = Z("TrainSpeed");
        Run("wait 0.0167");
        // At top speed a single frame adds exactly 1 to z.
        Assert.Equal(z + 1, Z("TrainSpeed"), 3);
        Run("drag TrainSpeedSlider 0.5", "TrainSpeed SpeedUp", "wait 5");
        z = Z("TrainSpeed");
        Run("wait 1");
        Assert.Equal(z, Z("TrainSpeed"));
    }

    /// <summary>
    /// The first Value press takes 0.5 s to reach 0.6; each later press, Value or Valuef, flips
    /// between 0.6 and 0.48 within 0.1 s.
    /// </summary>
    [Fact]
    public void ExampleValueRaisesFromZeroThenEachPressFlips()
    {
        Level("D1");
        var slider = Find("ExampleSlider").GetComponent<Slider>();
        var steps = new[] { ("Example Value", "wait 0.5", 0.6), ("Example Value", "wait 0.1", 0.48),
            ("Example Value", "wait 0.1", 0.6), ("Example Valuef", "wait 0.1", 0.48) };
        foreach (var (press, wait, value) in steps)
        {
            Run(press, wait);
            Assert.Equal(value, slider.value, 2);
        }
    }

    [Fact]
    public void BackKeyOnTheStartScreenQuits()
    {
        Assert.Contains("Application.Quit", Run("key Escape"));
    }

    /// <summary>
    /// D2 wins at 5 stations with doors worked at all 5 but not at 4 of 5. D3 wins at 5 with doors,
    /// D4 at 3 and D5 at 5 without any.
    /// </summary>
    [Theory]
    [InlineData("D2", 5, 5, true)]
    [InlineData("D2", 5, 4, false)]
    [InlineData("D3", 5, 5, true)]
    [InlineData("D4", 3, 0, true)]
    [InlineData("D5", 5, 0, true)]
    public void EachLevelGroupWinsAtItsGoal(string button, int stations, int doors, bool wins)
    {
        Level(button);
        Run("Train Preplabtny");
        for (int station = 1; station < stations; station++) StopAt(station, station <= doors);
        Assert.False(Shows("WinPanel"));
        StopAt(stations, stations <= doors);
        Assert.Equal(wins, Shows("WinPanel"));
        // A win stores the next level's number under its key: D2 writes Level3 = 3; a loss leaves
        // 0.
        Assert.Equal(wins ? int.Parse(button.Substring(1)) + 1 : 0, PlayerPrefs.GetInt("Level" + (int.Parse(button.Substring(1)) + 1)));
    }

    /// <summary>
    /// D4's briefing lists Stations 2 and 4: passing 2 ends the game, passing 1 does not. D5,
    /// listing 2, 4 and 6, ends at 4 but not at 3.
    /// </summary>
    [Theory]
    [InlineData("D2", 1, false)]
    [InlineData("D4", 1, false)]
    [InlineData("D4", 2, true)]
    [InlineData("D5", 3, false)]
    [InlineData("D5", 4, true)]
    public void OnlyTheGroupsWaitStopsEndTheGameWhenLeftTooSoon(string button, int station, bool gameOver)
    {
        Level(button);
        Run("Train Preplabtny");
        for (int previous = 1; previous < station; previous++) StopAt(previous);
        PassThrough(station);
        // 1.1 s covers the 1 s delay before the game-over panel that level one shows.
        Run("wait 1.1");
        Assert.Equal(gameOver, Shows("GameoverPanel"));
    }
}
