// The rules the jobs rest on, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Tests for the game's rules, built on GameTest's helpers. Each test opens the menu or a level,
/// drives it with Do command strings (waits, presses, moves, prefs), and then checks state on the
/// controllers (Ctl, PC, GC, WC), PlayerPrefs, the shown text and the active objects. A bare wait
/// counts ticks, and the arithmetic here assumes sixty ticks per second; a wait ending in "s"
/// counts seconds.
/// </summary>
public class Rules : GameTest
{
    /// <summary>
    /// Per these cases, odd levels load level1 and even levels load level2.
    /// </summary>
    [Theory]
    [InlineData(0, 1, "level1")]
    [InlineData(0, 2, "menu")]                       // locked: not loaded
    [InlineData(1, 2, "level2")]
    [InlineData(4, 5, "level1")]
    [InlineData(4, 6, "menu")]
    [InlineData(13, 14, "level2")]
    [InlineData(0, 15, "level1")]                    // 15 always loads
    public void LevelMenu_UnlocksOnePastEndedAndPicksSceneByParity(int ended, int level, string scene)
    {
        Menu(ended);
        // The unlocked list runs from 1 to ended + 1, so ended 4 shows "1 2 3 4 5" and level 6
        // stays locked.
        Assert.Equal(string.Join(" ", Enumerable.Range(1, ended + 1)), Show("unlocked"));
        Do("press play", "press level " + level);
        Assert.Equal(scene, Show("scene"));
        // A locked level leaves the menu showing and LevelCurrent at 0.
        Assert.Equal(scene == "menu" ? 0 : level, PlayerPrefs.GetInt("LevelCurrent"));
    }

    [Theory]
    [InlineData(0, 1, 1)]
    [InlineData(2, 6, 2)]                            // needs more than multiple (3) x status
    [InlineData(2, 7, 3)]
    [InlineData(5, 30, 5)]                           // 5 is the top
    public void Wanted_RisesWhenAggressionPassesMultipleTimesStatus(int status, int aggression, int want)
    {
        Level(1);
        Ctl.mission = true;                          // no fall during a mission
        Ctl.status = status;
        Ctl.aggression = aggression;
        // At status 2 the limit is 3 x 2 = 6, so aggression 6 keeps status 2 and aggression 7
        // raises it to 3; at status 5, aggression 30 still leaves 5.
        Do("wait 1");
        Assert.Equal(want, Ctl.status);
    }

    // With no bots the status falls once the time since the last spawn (or the level's start) is
    // past half the spawn delay, 7.5 s at status 1.
    [Theory]
    [InlineData(0, 1)]
    [InlineData(10, 0)]
    public void Wanted_FallsWithNoBotsPastHalfTheSpawnDelay(int secondsIn, int after1s)
    {
        Level(1);
        // For the value 10, 600 ticks is already past the 7.5 s, so the status falls within the
        // next second; for 0 it holds at 1.
        Do("wait " + secondsIn * 60);
        EnterCar();
        Do("wait 1s");
        Assert.Equal(after1s, Ctl.status);
        // Eight seconds in all passes 7.5 s, even when counted from the level's start.
        Do("wait 7s");
        Assert.Equal(0, Ctl.status);
    }

    [Theory]
    [InlineData(1, 15, 2)]
    [InlineData(2, 10, 5)]
    [InlineData(3, 6, 10)]
    [InlineData(4, 5, 8)]
    [InlineData(5, 4, 10)]
    public void Wanted_SpawnDelayAndCapPerStatus(int status, int delay, int cap)
    {
        Level(1);
        Ctl.mission = true;
        Ctl.status = status;
        // This lands 12 ticks before the spawn delay ends; status 3, for example, waits 348 ticks,
        // and the total after the next line is 366, six past it.
        Do("wait " + (delay * 60 - 12));
        Assert.Empty(Cops);
        Do("wait 18");
        Assert.Single(Cops);
        Assert.Equal(delay, GC.botAddDelay);
        Assert.Equal(cap, GC.botMax);
    }

    [Fact]
    public void Wanted_BotsStopAtTheCap()
    {
        Level(1);
        Ctl.mission = true;
        Ctl.status = 1;                              // one each 15 s, at most 2
        // At one spawn per 15 s, 46 s would allow three spawns, but the cap of 2 holds, and botNum
        // agrees with the count.
        Do("wait 46s");
        Assert.Equal(2, Cops.Length);
        Assert.Equal(2, GC.botNum);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void KillGoal_CompletesAtTheKillsNeeded(int need, bool done)
    {
        Level(1);
        Do("move player to missiondestroy", "wait 3");
        PC.missionFlag_KillsNeed = need;             // stands for the random 10..24
        Do("wait 6s");
        KillCops(1);
        Do("wait 5");
        // The goal pays 1000 on top of 500, so 1500; short of the goal, the money stays 500.
        Assert.Equal(done ? 1500 : 500, PC.money);
        Assert.Equal(done ? "Complete" : null, Show("banner"));
        Assert.Equal(done, Ctl.status == 0 && !Ctl.mission);
        // Completing the goal also turns on the escape run's trigger object.
        Assert.Equal(done, Commands.Find("missionRUn").activeSelf);
    }

    [Fact]
    public void TimerGoal_WithWinorlooseRunsOutPaying1000()
    {
        Level(2);
        PC.mission_Timer = 0.5f;                     // stands for the 180 s
        Do("wait 0.4s");
        Assert.True(PC.missionFlag_Timer);
        // 0.7 s in all passes the 0.5 s timer.
        Do("wait 0.3s");
        Assert.False(PC.missionFlag_Timer);
        // 500 plus the 1000 reward; the timer label is switched off.
        Assert.Equal(1500, PC.money);
        Assert.False(PC.Time1.enabled);
        Assert.Null(Show("banner"));                 // not "Failed"
    }

    [Theory]
    [InlineData("101.9", true)]
    [InlineData("100", true)]
    [InlineData("102.5", false)]
    public void DistanceGoal_WinsWithinTwoUnits(string x, bool win)
    {
        Level(2);
        Do("move player " + x + " 0 100", "wait 6");
        Assert.Equal(win, GC.ScreenWin.activeSelf);
        // A win raises LevelEnded from 1 to 2; 102.5 is 2.5 units out, so it misses.
        Assert.Equal(win ? 2 : 1, PlayerPrefs.GetInt("LevelEnded"));
    }

    [Fact]
    public void CarInWater_EndsThePlayWithoutAWreck()
    {
        Level(1);
        EnterCar();
        Do("move van to Water", "wait 3");
        Assert.Equal("", Panels);                    // another car: play goes on
        // Only the car the player sits in ends the play; the car's health goes to 0 and time
        // stops.
        Do("move car to Water", "wait 3");
        Assert.Equal("end", Panels);
        Assert.Equal(0, Obj("car").GetComponent<Damage_car>().health);
        Assert.Equal("0", Show("timeScale"));
    }

    [Theory]
    [InlineData("", 200)]
    [InlineData("0 0", 0)]                           // exactly 300 left
    [InlineData("2", 0)]                             // 100 left: never below 0
    public void Death_Costs300NeverBelowZero(string buys, int left)
    {
        Level(1);
        Do("move player to shop_sign", "wait 3", "press shop");
        // Item 0 costs 100 and item 2 costs 400, so "0 0" leaves 300 and "2" leaves 100 before the
        // death.
        foreach (var b in buys.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) Do("press buy " + b);
        Do("press closeshop");
        PC.player.health = 0;
        Do("wait 2");
        Assert.Equal(left, PC.money);
        // The saved score follows the money left after the death.
        Assert.Equal(left, PlayerPrefs.GetInt("Score0"));
        Assert.True(GC.ScreenLose.activeSelf);
    }

    [Theory]
    [InlineData(2, 3, 100, 0)]                       // 600 with 100 left: nothing
    [InlineData(2, 0, 0, 2)]                         // 100 with 100 left: bought
    [InlineData(2, 2, 100, 1)]                       // a second rifle: nothing
    [InlineData(5, 4, 500, 0)]                       // 1000, then 800, with 500: nothing
    public void Shop_BuyNeedsEnoughCash(int first, int second, int money, int mags)
    {
        Level(1);
        Do("move player to shop_sign", "wait 3", "press shop", "press buy " + first, "press buy " + second);
        Assert.Equal(money, PC.money);
        Assert.Equal(mags, WC.weapons[second].bulletsMag);
        // The shop button text mirrors the spare magazine count.
        Assert.Equal(mags.ToString(), GC.shop.GetComponent<Shop>().btnTxt2[second].text);
    }

    [Fact]
    public void Weapon_ACopShotDeadCountsOnce()
    {
        Level(1);
        Ctl.mission = true;
        Ctl.status = 1;
        Do("wait 16s");
        // The cop is set 3 units ahead of the player so the burst of fire hits it.
        Cops.Single().transform.position = new Vector3(0, 0, 3);
        Do("wait 1", "press fire", "wait 30", "release fire", "wait 1");
        Assert.Empty(Cops);
        // Several hits on the same cop still add only 1 to aggression.
        Assert.Equal(1, Ctl.aggression);
    }

    [Theory]
    [InlineData("", 1, "mission0")]                  // a new game: the tutorial
    [InlineData("pref currmiss 3", 1, "miss2")]
    [InlineData("", 2, "")]                          // the goals level shows none
    public void StoryMission_TheSavedOneShows(string pref, int level, string shown)
    {
        // Finishing level - 1 unlocks the level under test.
        if (level > 1) Menu(level - 1);
        Do(pref, "press play", "press level " + level, "wait 2");
        string[] story = { "mission0", "miss1", "miss2", "miss3", "miss4" };
        Assert.Equal(shown, string.Join(" ", story.Where(n => Commands.Find(n).activeSelf)));
        // Whenever a story mission shows, exactly one mission_objects entry is active; when none
        // shows, none is.
        Assert.Equal(shown.Length > 0 ? 1 : 0, Enumerable.Range(0, 5).Count(i => Commands.Find("mission_objects" + i).activeSelf));
    }

    [Fact]
    public void Weapon_ReloadsFromSpareThenRunsOutUntilBought()
    {
        Level(1);
        var w = WC.weapons[0];                       // pistol: 12 a magazine, 1 spare in a new game
        // 140 ticks of fire empties the 12-round magazine.
        Do("press fire", "wait 140", "release fire");
        Assert.Equal(0, w.bulletsInMag);
        Assert.True(Commands.Find("PlayerModel").GetComponent<Animator>().GetTrigger("reload"));
        // 80 ticks covers the 60-tick reload delay; the one spare magazine is used, leaving 0.
        Do("wait 80");                               // reloads 1 s after emptying
        Assert.Equal(12, w.bulletsInMag);
        Assert.Equal(0, w.bulletsMag);
        Do("press fire", "wait 140", "release fire", "wait 70");
        Assert.Equal(0, w.bulletsInMag);
        // With no spare magazine left, the weapon stays empty and cannot fire.
        Assert.Contains("0/0 (cannot fire)", Show("weapon"));
        Do("move player to shop_sign", "wait 3", "press shop", "press buy 0", "press closeshop");
        // Buying a pistol magazine lets it fire again and refills the magazine.
        Assert.True(w.canFire);
        Assert.Equal(12, w.bulletsInMag);
    }

    [Theory]
    [InlineData(1, true)]                            // no timer running: the run starts
    [InlineData(2, false)]                           // level2's timer runs: 15 s more
    public void EscapeRun_StartsOrAdds15Seconds(int level, bool starts)
    {
        Level(level);
        EnterCar();
        float before = PC.mission_Timer;
        Do("move car to missionRUn", "wait 2");
        Assert.Equal(starts, Ctl.mission);
        // Starting the run raises the status to at least 2, turns on the guide arrow and sets the
        // timer to 55.
        Assert.Equal(starts, Ctl.status >= 2);
        Assert.Equal(starts, Object.FindObjectOfType<arrow>().enabled);
        // The 0.2 tolerance covers the time that passes during the 2 s wait.
        Assert.Equal(starts ? 55 : before + 15, PC.mission_Timer, 0.2);
        Assert.Equal(starts, Object.FindObjectOfType<missionRUn>() != null);
        Assert.True(Commands.Find("_point").activeSelf);
    }

    [Theory]
    [InlineData(65.7f, "1:05")]
    [InlineData(130.5f, "2:10")]
    [InlineData(9.9f, "0:09")]
    [InlineData(600.5f, "10:00")]
    public void TimerLabel_IsMinutesAndTwoDigitSeconds(float left, string text)
    {
        Level(2);
        PC.mission_Timer = left;
        // The label is refreshed a third of a second apart, so the check allows for that much time
        // passing.
        Refresh();                                   // at most a third of a second later
        // Seconds are cut down rather than rounded, 65.7 giving 1:05 and 9.9 giving 0:09, and
        // minutes are not capped, so 600.5 gives 10:00.
        Assert.Equal("Time: " + text, PC.Time1.text);
    }

    [Fact]
    public void Pedestrians_ADeadOneIsReplaced()
    {
        Level(1);
        Do("wait 20s");
        int n = People;
        Commands.Find("ai_").GetComponent<Player>().health = 0;
        Do("wait 1");
        // A killed pedestrian drops the count by exactly one.
        Assert.Equal(n - 1, People);
        Do("wait 4s");                               // more than one spawn delay (3 s)
        Assert.Equal(n, People);
    }

    [Fact]
    public void Trees_OverTenAndOverAThousand_EachTakesItsTurn()
    {
        Level(1);
        // With dist 150, a player at z 1000 is beyond reach of every tree at the origin.
        new GameObject("forest").AddComponent<treeopt>().dist = 150;
        // The trees are added only after the optimizer exists, so they must be found while the
        // game runs.
        var trees = Enumerable.Range(0, 1100).Select(i => new GameObject("tree") { tag = "TREE" }).ToList();
        Do("wait 200");                              // one pass, past the end and round again
        Do("move player 0 0 1000", "wait 200");
        Assert.DoesNotContain(trees, t => t.activeSelf);     // the first ten too
        Do("move player 0 0 0", "wait 200");
        // Back at the origin every tree turns on again, so trees that were switched off were not
        // dropped from the list.
        Assert.All(trees, t => Assert.True(t.activeSelf));   // switched-off trees stay listed
    }
}
