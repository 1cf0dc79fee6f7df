// One test per job of ../shared/DESIGN.md, played through the example's scenes and commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Plays the game end to end through its scenes, one fact per behaviour. Each test starts from the
/// fresh menu that the GameTest constructor builds. It reaches a level through the Level, Menu and
/// EnterCar helpers and drives it with text commands through Do. It then checks the result either
/// in the "key: value" lines of the show command or on components found with Obj and
/// FindObjectOfType. A plain "wait N" counts host frames of 1/60 s times timeScale, so 30 frames
/// are 0.5 s at timeScale 1, and a trailing "s" gives the wait in seconds.
/// </summary>
public class Jobs : GameTest
{
    /// <summary>
    /// The first arrow component found; null when the scene has none, so reading Arrow.target then
    /// throws.
    /// </summary>
    static arrow Arrow => Object.FindObjectOfType<arrow>();
    /// <summary>
    /// Looks a button up by name in the Scenes registry; First throws when no entry has that name,
    /// so a missing button fails the test outright.
    /// </summary>
    static GameObject Btn(string name) => Scenes.Buttons.First(b => b.Name == name).Go;
    /// <summary>
    /// World yaw in degrees from eulerAngles, so it always comes back in 0..360; the turn checks
    /// further down compare with Mathf.DeltaAngle to survive the wrap.
    /// </summary>
    static float Yaw(string name) => Obj(name).transform.eulerAngles.y;

    [Fact]
    public void Job01_LevelMenu_FlagOpensListLockedButtonsLoadAndSave()
    {
        // A fresh menu opens on the main panel; the "levels" flag set next is what makes the
        // reload open the level list instead.
        Assert.Equal("main", Show("panel"));
        PlayerPrefs.SetInt("levels", 1);
        // Stores LevelEnded 2 and reloads the menu, whose Start reads it: levels 1 and 2 are won,
        // so 1 to 3 open and level 4 stays locked with its label hidden.
        Menu(2);
        Assert.Equal("levels", Show("panel"));
        // The flag is expected to be used up, reset to 0, once the list has been shown.
        Assert.Equal(0, PlayerPrefs.GetInt("levels"));
        Assert.Equal("1 2 3", Show("unlocked"));
        Assert.False(Obj("level 4").transform.Find("Text").GetComponent<Text>().enabled);
        // A locked button must load nothing, so the scene is still the menu afterwards.
        Do("press level 4");
        Assert.Equal("menu", Show("scene"));
        Do("press level 3");
        // Level 3 is expected to play in the level1 scene, record 3 as LevelCurrent and leave
        // LevelEnded at 2.
        Assert.Equal("level1", Show("scene"));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelCurrent"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded"));
    }

    [Fact]
    public void Job02_PauseAndResume_CarControllerOffWhilePaused()
    {
        // Level() is not used here so the pause tap lands in the same step as the load; currmiss 6
        // shows no story mission.
        PlayerPrefs.SetInt("currmiss", 6);
        Do("press play", "press level 1", "press pause");   // no frame between the load and the tap
        Assert.Equal("pause", Panels);
        Do("press resume", "wait 1");
        EnterCar();
        // One frame after pausing in the car, timeScale must be 0 and the car controller off;
        // resuming restores both and shows the auto button again.
        Do("press pause", "wait 1");
        Assert.Equal("0", Show("timeScale"));
        Assert.Equal("pause", Panels);
        Assert.False(Ctl.carcontroll.enabled);
        Do("press resume", "wait 1");
        Assert.Equal("1", Show("timeScale"));
        Assert.Equal("", Panels);
        Assert.True(Ctl.carcontroll.enabled);
        Assert.True(Ctl.by_auto_btn.activeSelf);
    }

    [Fact]
    public void Job03_Radio_OnAndOff()
    {
        Level(1);
        // The radio line starts with "on |" or "off |"; StartsWith checks only the state part.
        Do("press radio");
        Assert.StartsWith("on |", Show("radio"));
        Do("press radio");
        Assert.StartsWith("off |", Show("radio"));
        EnterCar();
        // The radio is started while driving and the player then gets out: it is expected to be
        // off.
        Do("press radio", "press car", "wait 2");
        Assert.StartsWith("off |", Show("radio"));   // getting out stops it
        Do("press radio");
        Assert.StartsWith("on |", Show("radio"));
    }

    [Fact]
    public void Job04_Cameras_FollowOnFootAndCarCamera()
    {
        Level(1);
        // Two cam presses are expected to reach mode 6, where the main camera sits on view_eyes
        // within Near's default 0.05.
        Do("press cam", "press cam", "wait 1");
        Assert.Equal(6, Ctl.cam);
        Near(Pos("view_eyes"), Pos("Main Camera"));
        EnterCar();
        // In the car the RCC camera runs and the main Cam is disabled; it starts at (6, 2, 6) and
        // one more press gives mode 1, 30 units up.
        var rcc = Object.FindObjectOfType<RCCCarCamera>();
        Assert.True(rcc.enabled);
        Assert.False(Obj("Main Camera").GetComponent<Cam>().enabled);
        Near(new Vector3(6, 2, 6), rcc.transform.position);
        Do("press cam", "wait 1");
        Assert.Equal(1, Ctl.cam);
        Near(new Vector3(6, 30, 6), rcc.transform.position);
    }

    [Fact]
    public void Job05_IntoAndOutOfCar()
    {
        Level(1);
        // The get-in button stays hidden until the player reaches the car; the 3 frames give the
        // trigger check time to see the overlap.
        Assert.False(Ctl.ugon.activeSelf);
        Do("move player to car", "wait 3");
        Assert.True(Ctl.ugon.activeSelf);
        Do("press car", "wait 2");
        // The car line names the car body, its position, engine and controller state, and the
        // player must become a child of the car transform.
        Assert.StartsWith("in Car_player at (6.0, 0.0, 12.0), engine running, controller on", Show("car"));
        Assert.Equal(Obj("car").transform, Obj("player").transform.parent);
        Do("press car", "wait 2");
        Assert.Equal("on foot", Show("car"));
        Assert.False(Ctl.carcontroll.enabled);
        // Getting out leaves the player beside the car near x = 8, within 0.2.
        Near(new Vector3(8, 0, 12), Pos("player"), 0.2f);
        EnterCar("van");
        // The van is moved past the parked car in two steps; press car is then expected to answer
        // only "pressed car".
        Do("move van 8.5 0 12", "wait 3", "move van 8.5 0 40", "wait 3");   // past the parked car
        Assert.Equal("pressed car", Do("press car"));
    }

    [Fact]
    public void Job06_ExitToLevelListAndReplay()
    {
        Level(1);
        // The radio and a moved player are set before replay; 70 frames cover the reload, after
        // which the radio is off, the player is at the origin and timeScale is 1.
        Do("press radio", "move player 5 0 5", "press pause", "press replay", "wait 70");
        Assert.Equal("level1", Show("scene"));
        Assert.StartsWith("off", Show("radio"));
        Assert.Equal("(0.0, 0.0, 0.0)", Show("player"));
        Assert.Equal("1", Show("timeScale"));
        // Exit goes back to the menu and lands on the level list rather than the main panel.
        Do("press pause", "press exit", "wait 70");
        Assert.Equal("menu", Show("scene"));
        Assert.Equal("levels", Show("panel"));
    }

    [Fact]
    public void Job07_GearButtonsAndSteeringSettings()
    {
        Level(1);
        EnterCar();
        // Each gear press is expected to flip the gear shown at the end of the car line: D leads
        // to R, then R back to D.
        Do("press D");
        Assert.EndsWith("gear R", Show("car"));
        Do("press R");
        Assert.EndsWith("gear D", Show("car"));
        // The three steering settings exclude each other: wheel sets steeringWheelControl, gyro
        // swaps it for the accelerometer, arrows clears both.
        Do("press pause", "press settings", "press wheel");
        Assert.EndsWith("steering: wheel", Show("radio"));
        Assert.True(Ctl.carcontroll.steeringWheelControl);
        Do("press gyro");
        Assert.True(Ctl.carcontroll.useAccelerometerForSteer);
        Assert.False(Ctl.carcontroll.steeringWheelControl);
        Do("press arrows");
        Assert.False(Ctl.carcontroll.useAccelerometerForSteer || Ctl.carcontroll.steeringWheelControl);
    }

    [Fact]
    public void Job08_WantedLevelAndPursuit()
    {
        Level(1);
        // The player and the first ai_ are placed 4 units apart on z, then fire is held for 30
        // frames.
        Do("wait 15s", "move player -60 0 -75", "move ai_ -60 0 -71", "wait 3", "press fire", "wait 30", "release fire");
        // Money starts at 500, so a reward of 10 to 19 lands in 510..519; one kill raises status
        // to 1 with a single pursuit bot.
        Assert.InRange(PC.money, 510, 519);          // a person shot dead
        Assert.Equal(1, Ctl.status);
        Assert.Single(Cops);
        KillCops();
        EnterCar();
        Assert.Equal(1, Ctl.status);                 // a stolen car
        // Status is forced to 3; with no bots it must drop to 2 within 8 s and to 0 after 13 more
        // on foot.
        Ctl.status = 3;
        Do("wait 8s");
        Assert.Equal(2, Ctl.status);                 // no bots: one step each half spawn delay
        Do("press car", "wait 13s");
        Assert.Equal(0, Ctl.status);
        // The kill mission raises status to 3 or 4 and lights exactly that many stars.
        Do("move player to missiondestroy", "wait 1s");
        int s = Ctl.status;
        Assert.InRange(s, 3, 4);
        Assert.Equal(s, Scenes.Stars.Count(x => x.activeSelf));
        Do("wait 6s");
        Assert.NotEmpty(Cops);                       // spawned by status
        // botMax follows the status reached: 10 at status 3, 8 at status 4.
        Assert.Equal(s == 3 ? 10 : 8, GC.botMax);
        int n = Cops.Length;
        KillCops();
        // Each bot killed adds one to aggression, and botNum falls back to 0.
        Assert.Equal(n, Ctl.aggression);
        Assert.Equal(0, GC.botNum);
    }

    [Fact]
    public void Job09_WalkingWithTheSticks()
    {
        Level(1);
        // 30 frames are 0.5 s, and at 20 units a second that is 10 units along z, checked within
        // 0.4.
        Do("stick left 0 1", "wait 30");             // runs at 2 x speedMove (10)
        Near(new Vector3(0, 0, 10), Pos("player"), 0.4f);
        // The animator's Speed_f is compared to 3 decimal places.
        Assert.Equal(0.7f, Obj("PlayerModel").GetComponent<Animator>().GetFloat("Speed_f"), 3);
        Do("stick left 0 0", "stick right 1 0", "wait 10");
        // 10 frames at 4 degrees a frame give a yaw of 40.
        Assert.Equal(40, Yaw("player"), 0.5);        // 4 degrees a frame
        // The right stick was last set to 1, yet 30 paused frames and 10 more after resuming must
        // leave the yaw at 40.
        Do("press pause", "wait 30", "press resume", "wait 10");
        Assert.Equal(40, Yaw("player"), 0.5);        // a hidden stick reads 0, and rests when shown
        // Lifted 10 units after standing still, the player is still above 9.99 a frame later, and
        // 30 frames of running keep the drop under 0.3.
        Do("wait 20s", "move player 0 10 0", "wait 1");   // off a ledge after standing
        Assert.True(Pos("player").y > 9.99f);
        Do("stick left 1 1", "wait 30");             // running and strafing: one gravity step a frame
        Assert.True(Pos("player").y > 9.7f);
    }

    [Fact]
    public void Job10_WeaponsAndAim()
    {
        Level(1);
        // 45 frames at 4 degrees a frame turn the player 180 degrees.
        Do("stick right 1 0", "wait 45", "stick right 0 0");  // faces -z
        // With the player facing -z, the man at z = -74 stands 4 units in front, and weapon 0 is
        // expected to target him.
        Do("move player -60 0 -70", "move ai_ -60 0 -74", "wait 3");
        var man = Obj("ai_").GetComponent<Player>();
        Assert.Equal(man.transform, WC.weapons[0].target);
        Do("press weapon 2", "wait 1");
        Assert.True(Obj("rifle").activeSelf);
        Assert.False(Obj("pistol").activeSelf);
        Do("press fire", "wait 1", "release fire", "wait 10");
        // One rifle shot: the magazine goes 30 to 29 and the man's health 100 to 40.
        Assert.Equal(29, WC.weapons[2].bulletsInMag);
        Assert.Equal(40, man.health);                // rifle damage 60
        Assert.True(Obj("PlayerModel").GetComponent<Animator>().GetTrigger("shoot"));
        // The crosshair must sit half a unit above the man's position, within 0.5.
        Near(man.transform.position + Vector3.up * 0.5f, Pos("cross"), 0.5f);
    }

    [Fact]
    public void Job11_Hud_CashHealthWeaponAndMissionLabels()
    {
        Level(2);
        // Refresh waits to the next multiple of 20 frames: at frame 47 it waits 13 frames to reach
        // 60.
        Refresh();
        Assert.Equal("$ 500 (money 500)", Show("cash"));
        // The health shown is hp / 20 (2000 gives 100) and the bar is hp / 2000, so hp 1000 must
        // show 50 and 0.50.
        Assert.Equal("Health: 100 (hp 2000, bar 1.00)", Show("health"));
        // The label starts with the current weapon's magazine, then one pair per weapon in slot
        // order; choosing weapon 1 must make it start with 6/0.
        Assert.Equal("12/12 | ammo: 12/12 6/0 30/0 100/0 5/0 4/0 3/0", Show("weapon label"));
        Assert.Equal("Time: 2:59 | Destroyed: 0/1 | Reach the target", Show("labels"));
        PC.player.health = 1000;
        Do("press weapon 1");
        Refresh();
        Assert.Equal("Health: 50 (hp 1000, bar 0.50)", Show("health"));
        Assert.StartsWith("6/0 |", Show("weapon label"));
        Assert.Equal("shotgun", PC.weaponimage.sprite.name);
    }

    [Fact]
    public void Job12_DeathLoseWinAndProgress()
    {
        Level(2);
        // With no Score0 saved the level starts with 500; buying item 0 spends 100, and the win
        // saves the 400 left as Score0.
        Assert.Equal(500, PC.money);                 // nothing saved: 500
        Do("move player to shop_sign", "wait 3", "press shop", "press buy 0", "press closeshop");
        // Reaching (100, 0, 100) wins level 2 within 6 frames and raises LevelEnded to 2.
        Do("move player 100 0 100", "wait 6");
        Assert.Equal("win", Panels);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded"));
        Assert.Equal(400, PlayerPrefs.GetInt("Score0"));
        // Level 15 is the survival level; its money is read back from Score0.
        Do("press exit", "wait 70", "press level 15", "wait 2");
        Assert.Equal(400, PC.money);                 // read back, in the survival level
        Refresh();
        Assert.StartsWith("Best Score", Show("labels"));
        // The kill mission is started so a pursuit bot exists; one bot killed and then the
        // player's death must give the lose panel.
        Do("move player to missiondestroy", "wait 6s");
        KillCops(1);
        PC.player.health = 0;
        Do("wait 2");
        Assert.Equal("lose", Panels);
        // After the loss, money and Score0 are both 100, and maxkill records the single kill.
        Assert.Equal(100, PC.money);
        Assert.Equal(100, PlayerPrefs.GetInt("Score0"));
        Assert.Equal(1, PlayerPrefs.GetInt("maxkill"));
        Do("wait 70");                               // the level restarts
        Assert.Equal("", Panels);
        Assert.Equal(100, PC.money);
    }

    [Fact]
    public void Job13_Pedestrians_SpawnWalkAndDie()
    {
        Level(1);
        // 7 s allow three spawns at one every 3 s but not a fourth.
        Do("wait 7s");
        Assert.Equal(3, People);                     // one each 3 s
        // Each pedestrian is expected to head for a point_man node first.
        Assert.All(Object.FindObjectsOfType<Ai_Man>(), m => Assert.Equal("point_man", m.curr_point.name));
        Assert.Equal("MoveMove", Obj("runner").GetComponent<Animator>().state);
        var rm = Object.FindObjectOfType<Res_Man>();
        int n = rm.botNum;
        EnterCar();
        // Driving onto ai_ kills it: one fewer person and botNum, a reward in 510..519, and blood
        // and ragdoll clones.
        Do("move car to ai_", "wait 3");             // run over
        Assert.Equal(2, People);
        Assert.Equal(n - 1, rm.botNum);
        Assert.InRange(PC.money, 510, 519);
        Assert.NotNull(Obj("bloodman(Clone)"));
        Assert.NotNull(Obj("ragdoll(Clone)"));
    }

    [Fact]
    public void Job14_Traffic_CarsDriveAndFarThingsHide()
    {
        Level(1);
        // All five traffic cars share the Car_player1 name.
        var cars = Object.FindObjectsOfType<Car>();
        Assert.Equal(5, cars.Length);                // 4 on the ring, 1 around the player
        Assert.All(cars, c => Assert.Equal("Car_player1", c.name));
        var was = cars.Select(c => c.transform.position).ToArray();
        // In 1 s each car must move between 5 and 10.5 units.
        Do("wait 1s");
        for (int i = 0; i < cars.Length; i++)
            Assert.InRange(Vector3.Distance(was[i], cars[i].transform.position), 5, 10.5);
        // 200 units north, the player's parked car and the center district are hidden and the
        // north district is shown.
        Do("move player 0 0 200", "wait 3");
        Assert.False(Obj("car").activeSelf);
        Assert.True(Obj("district_north").activeSelf);
        Assert.False(Obj("district_center").activeSelf);
        var trees = Scenes.All.Where(g => g != null && g.name == "tree").ToList();
        Assert.InRange(trees.Count, 1, 8);           // thinned
        // Each tree left must be active exactly when it is within 150 of Car_detected.
        Assert.All(trees, t => Assert.Equal(Vector3.Distance(t.transform.position, Pos("Car_detected")) < 150, t.activeSelf));
        // After 400 frames far out, some first cars are gone, new ones exist, and every car is
        // within 250 of the player.
        Do("move player 0 0 300", "wait 400");       // the far cars go, new ones fill the band
        Assert.Contains(cars, c => c == null);
        Assert.Contains(Object.FindObjectsOfType<Car>(), c => !cars.Contains(c));
        Assert.All(Object.FindObjectsOfType<Car>(), c => Assert.InRange(Vector3.Distance(c.transform.position, Pos("player")), 0, 250));
    }

    [Fact]
    public void Job15_CarDamageWreckAndPlayerBlood()
    {
        Level(1);
        // Reaching Water must spawn a Blood_man clone.
        Do("move player to Water", "wait 3");
        Assert.NotNull(Obj("Blood_man(Clone)"));
        EnterCar();
        var dc = Obj("car").GetComponent<Damage_car>();
        // Health 150 is expected to scale the life bar to 0.5, so a full car has 300, the value
        // checked after the restart.
        dc.health = 150;                             // a worn car
        Do("wait 1");
        Assert.Equal(0.5f, Ctl.life_bar.transform.localScale.x, 3);
        // At 0 health one hit on Car_player1 wrecks the car: end panel, explosion, and the car
        // object destroyed.
        dc.health = 0;
        Do("move car to Car_player1", "wait 3");
        Assert.Equal("end", Panels);
        Assert.NotNull(Obj("Explosion(Clone)"));
        Assert.True(dc.gameObject == null);
        Do("wait 70");                               // the level restarts
        Assert.Equal("", Panels);
        Assert.Equal(300, Obj("car").GetComponent<Damage_car>().health);
    }

    [Fact]
    public void Job16_Shop_OpenBuySave()
    {
        Level(1);
        // Away from the shop sign the shop command is refused with this message.
        Assert.Equal("shop is not shown", Do("press shop"));
        Do("move player to shop_sign", "wait 3", "press shop");
        Assert.Equal("shop", Panels);
        Assert.False(GC.joysticks[0].activeSelf);
        var shop = GC.shop.GetComponent<Shop>();
        // Item 2 costs 400 of the 500: money 100, one rifle magazine, and its button text shows 1.
        Do("press buy 2");
        Assert.Equal(100, PC.money);
        Assert.Equal(1, WC.weapons[2].bulletsMag);
        Assert.Equal("1", shop.btnTxt2[2].text);
        // Closing the shop saves w30 = 1, shows the joystick again and updates the cash label to
        // 100.
        Do("press closeshop");
        Assert.Equal("", Panels);
        Assert.Equal("$ 100 (money 100)", Show("cash"));
        Assert.Equal(1, PlayerPrefs.GetInt("w30"));
        Assert.True(GC.joysticks[0].activeSelf);
        Do("move player 0 0 0", "wait 3");
        Assert.Equal("shop is not shown", Do("press shop"));
        // Replay reloads the level, and the rifle magazine count must come back from the saved
        // value.
        Do("press pause", "wait 1", "press replay", "wait 70");
        Assert.Equal(1, WC.weapons[2].bulletsMag);   // the saved magazines come back
    }

    [Fact]
    public void Job17_MissionMarkersAndArrow()
    {
        Level(1);
        EnterCar();
        // Entering missionRUn hides the other markers and points the arrow at (0, 0, 300).
        Do("move car to missionRUn", "wait 3");
        Assert.False(Obj("missiondestroy").activeSelf);  // HideOther
        Assert.True(Arrow.enabled);
        Assert.Equal(new Vector3(0, 0, 300), Arrow.target);
        // The arrow follows the car to (50, 0, 80) and faces the target along (-50, 0, 220)
        // normalized, within 0.01.
        Do("move car 50 0 80", "wait 1");
        Near(new Vector3(50, 0, 80), Arrow.transform.position);
        Near((new Vector3(-50, 0, 220)).normalized, Arrow.transform.forward, 0.01f);
        // 56 s run past the 55 s timer.
        Do("wait 56s");                              // the run ends
        Assert.True(Obj("missiondestroy").activeSelf);   // ShowAll, the last marker too
        Assert.True(Obj("missiondestroy").transform.Find("marker").gameObject.activeSelf);
        Assert.False(Obj("miss1").activeSelf);       // but no story mission: all won
    }

    [Fact]
    public void Job18_TutorialMission()
    {
        // currmiss 1 selects the tutorial mission.
        Level(1, 1);
        Do("move player to mission0", "wait 3");
        Assert.Equal("tutor0.0", Panels);
        // Moving both sticks must take the tutorial on to step 2.
        Do("press next", "press close", "wait 1", "stick left 0 0.5", "stick right 1 0", "wait 2");
        Assert.Equal("tutor0.2", Panels);            // both sticks used
        Do("press close", "stick left 0 0", "stick right 0 0", "wait 1");
        EnterCar();
        Assert.Equal("tutor0.3", Panels);
        Assert.True(Obj("police").activeSelf);
        Assert.Equal(Pos("police"), Arrow.target);
        Do("press next", "press close", "wait 1", "press car", "wait 1");
        // The three points are reached in order, 3 frames each for the trigger check.
        foreach (var p in new[] { "next_point1", "next_point2", "startbag" }) Do("move player to " + p, "wait 3");
        Assert.Equal("tutor0.5", Panels);
        Assert.Equal(Pos("bag"), Arrow.target);
        int mags = WC.weapons[0].bulletsMag;
        Do("press next", "press close", "wait 1", "move player to bag", "wait 3");
        Assert.Equal("tutor0.8", Panels);
        // Taking the bag also brings two pursuit bots.
        Assert.Equal(mags + 1, WC.weapons[0].bulletsMag);  // one spare magazine, however many bots
        Assert.Equal(2, Cops.Length);
        Do("press next", "press next", "press next", "press close", "wait 1");
        KillCops();
        Do("wait 1");
        Assert.Equal("tutor0.12", Panels);
        Do("press next", "press next", "press next", "press next", "press close", "wait 1");
        Assert.Equal("win", Panels);
        // Winning the tutorial gives 800 money and advances currmiss to 2.
        Assert.Equal(800, PC.money);
        Assert.Equal(2, PlayerPrefs.GetInt("currmiss"));
    }

    [Fact]
    public void Job19_Mission1()
    {
        Level(1, 2);
        // currmiss 2 starts the level with 700: 500 plus the mission's 200.
        Assert.Equal(700, PC.money);                 // 200 for the mission
        Do("move player to miss1", "wait 3");
        Assert.Equal("tutor1.0", Panels);
        Do("press close", "wait 1", "move player to trigpistol", "wait 3");
        Assert.Equal("tutor1.1", Panels);
        Do("press close", "wait 1");
        EnterCar();
        Assert.Equal("tutor1.3", Panels);
        Assert.Equal(Pos("trigend"), Arrow.target);
        Do("press close", "wait 1", "move car to trigend", "wait 3");
        Assert.Equal("win", Panels);
        Assert.Equal(3, PlayerPrefs.GetInt("currmiss"));
        // Replay after the win must still end the fade, restore timeScale 1 and show the next
        // mission's marker.
        Do("press replay", "wait 70");               // the win repeats each frame: the fade still ends
        Assert.Equal("1", Show("timeScale"));        // and the next level plays
        Assert.True(Obj("miss2").activeSelf);
    }

    [Fact]
    public void Job20_Mission2()
    {
        Level(1, 3);
        Do("move player to miss2", "wait 3");
        Assert.Equal("tutor2.0", Panels);
        Do("press close", "wait 1");
        EnterCar();
        Assert.Equal(Pos("trigshop"), Arrow.target);
        Do("press car", "wait 1", "move player to trigshop", "wait 3");
        // The shop trigger opens the shop with its tutorial page over it and freezes time.
        Assert.Equal("shop tutor2.2", Panels);
        Assert.Equal("0", Show("timeScale"));
        Do("press close", "press closeshop", "wait 1", "move suv_wh -40 0 40", "wait 3");
        // Moving suv_wh to (-40, 0, 40) delivers it: money 1500, mission off and the miss2
        // component removed.
        Assert.Equal(1500, PC.money);                // suv_wh delivered
        Assert.False(Ctl.mission);
        Assert.Null(Object.FindObjectOfType<miss2>());
    }

    [Fact]
    public void Job21_Mission3()
    {
        Level(1, 4);
        Do("move player to miss3", "wait 3");
        Assert.Equal("tutor3.0", Panels);
        Do("press close", "wait 1", "move player to trigtalk", "wait 3");
        Assert.Equal("tutor3.2", Panels);
        Do("press close", "wait 1");
        EnterCar();
        var police = Scenes.All.Where(g => g.name == "police" && g.transform.parent.name == "mission_objects3").ToList();
        // Every police of mission_objects3 must be active with its agent enabled, the arrow on the
        // first, and status 0.
        Assert.All(police, p => Assert.True(p.activeSelf && p.GetComponent<NavMeshAgent>().enabled));
        Assert.Equal(police[0].transform.position, Arrow.target);
        Assert.Equal(0, Ctl.status);
    }

    [Fact]
    public void Job22_Mission4_VanCasinoAndSurvival()
    {
        Level(1, 5);
        Do("move player to miss4", "wait 3");
        Assert.Equal("tutor4.0", Panels);
        Do("press close", "wait 1");
        EnterCar("van");
        Assert.Equal("tutor4.2", Panels);
        Do("press close", "wait 1", "move van to trigcasino", "wait 3");
        // The casino trigger shows a fade panel for 3 s, then status 5 and a 300 s survival timer.
        Assert.Equal("casino_fade", Panels);
        Do("wait 3s");
        Assert.Equal("", Panels);
        Assert.Equal(5, Ctl.status);
        Assert.Equal("Survive in 300", Show("banner"));
        Assert.InRange(PC.mission_Timer, 299, 300);
        PC.mission_Timer = 1;                        // stands for the 300 s
        // With the timer at 1, 1.2 s run it out and the win advances currmiss to 6.
        Do("wait 1.2s");
        Assert.Equal("win", Panels);
        Assert.Equal(6, PlayerPrefs.GetInt("currmiss"));
    }

    [Fact]
    public void Job23_EscapeRun()
    {
        Level(1, 5);                                 // mission 4's marker waits, hidden by the run
        Do("move player to missionRUn", "wait 3");
        Assert.Equal("You need a car to start this mission", Show("banner"));
        Do("move player 0 0 0", "wait 1");
        EnterCar();
        Do("move car to missionRUn", "wait 3");
        Assert.Equal("Ride over city and escape from cops", Show("banner"));
        Assert.True(Ctl.mission);
        Assert.InRange(Ctl.status, 2, 4);
        // 220 units at 4 a second give 55 s, allowed 54.5 to 55.
        Assert.InRange(PC.mission_Timer, 54.5f, 55f);   // 220 units to _point / 4
        Assert.True(Obj("_point").activeSelf);
        // After 3.1 s the banner is cleared and the missionRUn component removed.
        Do("wait 3.1s");
        Assert.Null(Show("banner"));
        Assert.Null(Object.FindObjectOfType<missionRUn>());
        PC.mission_Timer = 0.5f;                     // stands for the rest of the 55 s
        // 0.5 s left and 1 s waited: the banner reads Failed and mission 4's marker returns.
        Do("wait 1s");
        Assert.Equal("Failed", Show("banner"));
        Assert.Equal("", Panels);                    // a failed run wins nothing
        Assert.True(Obj("miss4").activeSelf);
    }

    [Fact]
    public void Job24_KillTheCops()
    {
        Level(1);
        Do("move player to missiondestroy", "wait 3");
        Assert.Equal("Kill cops around and survive", Show("banner"));
        Assert.InRange(Ctl.status, 3, 4);
        int need = PC.missionFlag_KillsNeed;
        // The number of kills needed is expected to lie between 10 and 24.
        Assert.InRange(need, 10, 24);
        Refresh();
        Assert.Equal("Kills: 0/" + need, Show("labels"));
        Do("wait 6s");
        // One bot killed must move the label to 1 and remove the missiondestroy component.
        KillCops(1);
        Refresh();
        Assert.Equal("Kills: 1/" + need, Show("labels"));
        Assert.Null(Object.FindObjectOfType<missiondestroy>());
    }

    [Fact]
    public void Job25_LevelGoals_WreckingACarWins()
    {
        Level(2);
        // Level 2 enables all three goals: distance, object destruction and timer.
        Assert.True(PC.missionFlag_Distance && PC.missionFlag_ObjectDestruction && PC.missionFlag_Timer && PC.winorloose);
        Obj("car").GetComponent<Damage_car>().health = 0;   // one knock from wrecked
        // Reaching the wrecked car counts one destruction and wins the level.
        Do("move player to car", "wait 6");
        Assert.Equal(1, PC.ObjectDestruction);
        Assert.Equal("win", Panels);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelEnded"));
    }

    [Fact]
    public void Job26_MapMarkers()
    {
        Level(1);
        // 10 frames at 4 degrees give the player a yaw of 40 before the move.
        Do("stick right 1 0", "wait 10", "stick right 0 0", "move player 30 0 40", "wait 2");
        // The map camera sits 100 above the player and the player's marker 90 above, and only the
        // marker turns.
        Near(new Vector3(30, 100, 40), Pos("MapCamera"));
        Near(new Vector3(30, 90, 40), Pos("map_player"));
        Assert.Equal(40, Yaw("map_player"), 0.5);
        Assert.Equal(0, Yaw("MapCamera"), 0.5);
        Assert.Equal(new Vector3(120, 120, 1), Obj("map_frame").transform.localScale);
        // icon_run is 50 from (30, 40) in x and z, inside 150, so it stays where it is; icon_point
        // is pulled in to 150 along its direction.
        Near(new Vector3(0, 90, 80), Pos("icon_run"));   // within 150: stays
        Near(new Vector3(30, 0, 40) + new Vector3(-30, 90, 260).normalized * 150, Pos("icon_point"));
    }

    [Fact]
    public void Job27_MovingDecorations()
    {
        Level(1);
        // Over 10 frames the pickup turns 1 degree a frame, the rotor 12 and the turret 0.2.
        float p = Yaw("pickup"), r = Yaw("rotor"), t = Yaw("turret");
        Do("wait 10");
        Assert.Equal(0, Mathf.DeltaAngle(p + 10, Yaw("pickup")), 0.1);
        Assert.Equal(0, Mathf.DeltaAngle(r + 120, Yaw("rotor")), 0.1);
        Assert.Equal(0, Mathf.DeltaAngle(t + 2, Yaw("turret")), 0.1);
        // The beacon's scale is 0.8 after 10 frames and 1.2 after 5 s more.
        Assert.Equal(0.8f, Obj("beacon").transform.localScale.x, 3);
        Do("wait 5s");
        Assert.Equal(1.2f, Obj("beacon").transform.localScale.x, 3);
        var wave = Obj("Water").GetComponent<Renderer>().sharedMaterial.GetVector("_WaveOffset");
        // The wave offset is 0.5 * time / 20: at time 10 it is 0.25.
        Assert.Equal(0.5f * Time.time / 20, wave.x, 3);
    }

    [Fact]
    public void Job28_ShowHideHelpers()
    {
        Level(1);
        var cross = Obj("crosshair").GetComponent<Image>();
        Do("press pause", "wait 1");
        // While paused both the pause and the radio buttons are hidden; the crosshair is off only
        // in the car.
        Assert.False(Btn("pause").activeSelf || Btn("radio").activeSelf);
        Do("press resume", "wait 1");
        Assert.True(Btn("pause").activeSelf && Btn("radio").activeSelf);
        Assert.True(cross.enabled);
        EnterCar();
        Assert.False(cross.enabled);
        Do("press car", "wait 1");
        Assert.True(cross.enabled);
    }

    [Fact]
    public void Job29_SceneSetupHelpers()
    {
        Level(1);
        // shop_glass uses render queue 3000, and buildings lose their mesh renderer and filter.
        Assert.Equal(3000, Obj("shop_glass").GetComponent<Renderer>().material.renderQueue);
        var buildings = Scenes.All.Where(g => g.name == "building").ToList();
        Assert.All(buildings, b => Assert.Null(b.GetComponent<MeshRenderer>()));
        Assert.All(buildings, b => Assert.Null(b.GetComponent<MeshFilter>()));
        Assert.All(Scenes.All.Where(g => g.name == "point_man"), g => Assert.False(g.GetComponent<Renderer>().enabled));
        Assert.False(Obj("spawn_helpers").activeSelf);   // its "Undefinded" child does not stall the scan
    }

    [Fact]
    public void Job30_Effects()
    {
        Level(1);
        // The street sound must start after about 1.1 s with one of its RandomSound clips.
        var snd = Obj("street_sound").GetComponent<AudioSource>();
        Assert.False(snd.isPlaying);
        Do("wait 1.1s");
        Assert.True(snd.isPlaying);
        Assert.Contains(snd.clip, Obj("street_sound").GetComponent<RandomSound>().sounds);
        // The dancer's animator must be set to switch 2.
        Assert.Equal(2, Obj("dancer").GetComponent<Animator>().GetInteger("switch"));
        Obj("ai_").GetComponent<Player>().health = 0;
        Do("wait 2");
        var rag = Obj("ragdoll(Clone)");
        Assert.NotNull(rag);
        Do("wait 2.1s");
        Assert.True(rag == null);                    // Del: gone after 100 physics steps
    }

    [Fact]
    public void Job31_KeyboardWalker()
    {
        Level(1);
        // 60 frames at full Vertical axis must bring the walker to (-20, 0, 105); space must lift
        // it above 1 within 10 frames.
        Do("axis Vertical 1", "wait 60", "axis Vertical 0");
        Near(new Vector3(-20, 0, 105), Pos("walker"), 0.1f);
        Do("key space", "wait 10");
        Assert.True(Pos("walker").y > 1);
        Do("axis Horizontal 1", "wait 60");
        // 60 frames of Horizontal input must leave the walker's yaw at 90, within 1 degree.
        Assert.Equal(90, Yaw("walker"), 1.0);
    }
}
