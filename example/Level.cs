// The city of "level1" and "level2". The ring road runs at x, z = +-120; the missions, shop and
// people are inside it; the player starts at the origin facing +z. level2 also sets level goals.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public static partial class Scenes
{
    /// <summary>
    /// The order is the weapon id. WeaponController.weapons, pc.weaponImass, the shop arrays and
    /// Show's weapon line all index by it, from 0 (pistol) to 6 (grenades).
    /// </summary>
    public static readonly string[] WeaponNames = { "pistol", "shotgun", "rifle", "machine gun", "sniper rifle", "grenade launcher", "grenades" };

    /// <summary>
    /// This builds the pedestrian body shared by the man and woman prefabs: 100 health, an agent
    /// speed of 1.2, and the ragdoll prefab handed on to Death_man.
    /// </summary>
    static GameObject Person(string name, bool woman, GameObject ragdoll)
    {
        var g = Obj(name);
        g.AddComponent<Animator>();
        g.AddComponent<NavMeshAgent>().speed = 1.2f;
        var p = g.AddComponent<Player>();
        p.health = 100;
        Box(g, 0.6f, 1.8f, 0.6f, true);
        g.AddComponent<Ai_Man>();
        var dm = g.AddComponent<Death_man>();
        dm.woman = woman;
        dm.BotRagDoll = ragdoll;
        // The skinned renderer sits on a child named "mesh", not on the root.
        Obj("mesh", g).AddComponent<SkinnedMeshRenderer>();
        return g;
    }

    /// <summary>
    /// Both the player's car and the van come from this builder, with their RCC controllers
    /// disabled.
    /// </summary>
    static GameObject PlayerCar(float x, float z)
    {
        var g = Obj("Car_player", null, x, 0, z);
        g.tag = "car";
        Box(g, 2, 1.5f, 4, false);
        g.AddComponent<RCCCarControllerV2>().enabled = false;
        var cams = g.AddComponent<Cameras>();
        // The order of these five views matters, because control.View copies them as entries 0 to
        // 4.
        cams.View = new[] { Obj("view0", g, 0, 2, -6), Obj("view1", g, 0, 6, -10), Obj("view2", g, 0, 1.2f, 0.3f), Obj("view3", g, 0, 3, -7), Obj("view4", g, 0, 30, 0) };
        cams.car_body = Obj("car_body", g);
        // The car's interior object starts inactive.
        cams.car_salon = Obj("car_salon", g, 0, 0, 0, false);
        var au = g.AddComponent<AudioSource>();
        var dc = g.AddComponent<Damage_car>();
        // Damage_car plays its hit sound through the car's own AudioSource.
        dc.damage_audio = au;
        dc.hit = new AudioClip { name = "hit" };
        return g;
    }

    /// <summary>Tutorial images under parent, each with a close button (hides it, CloseTutor(i)) or, when
    /// the next page is a continuation, a next button (hides it, shows i + 1).</summary>
    static GameObject[] Tutor(string prefix, GameObject parent, int n, Action<int> close, ICollection<int> pages)
    {
        var imgs = new GameObject[n];
        // Every tutorial image starts inactive.
        for (int i = 0; i < n; i++) imgs[i] = Panel(prefix + i, parent, false);
        for (int i = 0; i < n; i++)
        {
            // k copies i, because the for variable is shared across iterations; without the copy
            // every lambda would see i = n.
            int k = i;
            // Image i gets a next button only when i + 1 is in pages. With pages {1, 4} and n = 5,
            // images 0 and 3 lead on, and images 1, 2 and 4 close. With an empty set, every image
            // closes.
            if (pages.Contains(i + 1)) Button("next", imgs[i], () => { imgs[k].SetActive(false); imgs[k + 1].SetActive(true); });
            else Button("close", imgs[i], () => { imgs[k].SetActive(false); close(k); });
        }
        return imgs;
    }

    static GameObject Trig(string name, GameObject parent, float x, float z, float size, bool active = true)
    {
        // A trigger is a size by 3 by size box placed at ground height.
        var g = Obj(name, parent, x, 0, z, active);
        Box(g, size, 3, size, true);
        return g;
    }

    static void BuildLevel(bool goals)
    {
        Begin();
        // Resources.LoadAll results are cached statically by the scripts; the prefabs are new each load.
        Res_Car._carAIs = null;
        spawnbotonwp._carAIs = null;

        // ---- prefabs ----
        Prefab("Explosion", () => { var g = Obj("Explosion"); g.AddComponent<AudioSource>(); g.AddComponent<Del>(); return g; });
        Prefab("Blood_man", () => Obj("Blood_man"));
        var bloodman = Prefab("Blood/man", () => Obj("bloodman"));
        var bloodwoman = Prefab("Blood/woman", () => Obj("bloodwoman"));
        var blood = Prefab("Blood/drop", () => Obj("blood"));
        // The ragdoll prefab is created before the people so that Person can hand it to each
        // Death_man.
        var ragdoll = Prefab("Ragdoll/man", () => { var g = Obj("ragdoll"); g.AddComponent<Del>(); return g; });
        var man = Prefab("People/man", () => Person("ai_man", false, ragdoll));
        var woman = Prefab("People/woman", () => Person("ai_woman", true, ragdoll));
        // The cop is faster than a pedestrian (3.5 against 1.2) and deals 10 damage. It is
        // GameController's bot and is also used by the mission triggers below.
        var cop = Prefab("Bot/cop", () =>
        {
            var g = Obj("cop");
            g.AddComponent<NavMeshAgent>().speed = 3.5f;
            g.AddComponent<Player>().health = 100;
            Box(g, 0.8f, 1.8f, 0.8f, true);
            g.AddComponent<Animator>();
            g.AddComponent<BotController>().damage = 10;
            return g;
        });
        // Each foreach iteration has its own n, so the two factories build "sedan" and "taxi"
        // respectively.
        foreach (var n in new[] { "sedan", "taxi" })
            Prefab("Car/" + n, () =>
            {
                var g = Obj(n);
                g.AddComponent<NavMeshAgent>().speed = 10;
                Box(g, 2, 1.5f, 4, true);
                g.AddComponent<Car>();
                return g;
            });

        // ---- controllers ----
        var gcGo = Obj("GameController");
        // Control and GameController share one object, alongside an AudioSource.
        var control = gcGo.AddComponent<Control>();
        var gc = gcGo.AddComponent<GameController>();
        gcGo.AddComponent<AudioSource>();
        control.Butt = new AudioClip { name = "click" };
        control.radio = Clips(3);
        control.radio_source = Obj("radio", gcGo).AddComponent<AudioSource>();
        control.multiple = 3;
        control.name_car = "";
        // GameController spawns up to 2 cops, with a delay setting of 15.
        gc.botMax = 2;
        gc.botAddDelay = 15;
        gc.bot = cop;

        // Both cameras start at the same spot. The RCC car camera stays disabled while the
        // player's own Cam camera runs.
        var camGo = Obj("Main Camera", null, 0, 3, -4);
        camGo.tag = "MainCamera";
        camGo.AddComponent<Camera>();
        var cam = camGo.AddComponent<Cam>();
        var rccGo = Obj("RCCCarCamera", null, 0, 3, -4);
        rccGo.AddComponent<Camera>();
        var rcc = rccGo.AddComponent<RCCCarCamera>();
        rcc.enabled = false;

        // ---- the player (0, 0, 0) ----
        var player = Obj("FPSController");
        player.tag = "Player";
        var chc = player.AddComponent<CharacterController>();
        chc.radius = 0.4f;
        chc.center = new Vector3(0, 1, 0);
        Box(player, 0.8f, 2, 0.8f, false);
        player.AddComponent<Rigidbody>().isKinematic = true;
        var health = player.AddComponent<Player>();
        // The player has 2000 health, against 100 for pedestrians and cops.
        health.health = 2000;
        var wc = player.AddComponent<WeaponController>();
        var pc = player.AddComponent<PlayerController>();
        var mp = player.AddComponent<Move_player>();
        var dp = player.AddComponent<Death_player>();
        var model = Obj("PlayerModel", player);
        var anim = model.AddComponent<Animator>();
        model.AddComponent<SkinnedMeshRenderer>();
        var view5 = Obj("view_back", player, 0, 1.6f, 0);
        var view6 = Obj("view_eyes", player, 0, 1.7f, 0.2f);
        // These arrays run parallel to WeaponNames. For example, index 4 (sniper rifle) gets a
        // 5-round magazine and 400 damage.
        int[] size = { 12, 6, 30, 100, 5, 4, 3 }, dmg = { 50, 150, 60, 40, 400, 500, 600 };
        wc.weapons = new Weapon[7];
        for (int i = 0; i < 7; i++)
        {
            var w = Obj(WeaponNames[i], player, 0.3f, 1.4f, 0.3f).AddComponent<Weapon>();
            // Each magazine starts full.
            w.bulletsMagSize = w.bulletsInMag = size[i];
            w.damage = dmg[i];
            wc.weapons[i] = w;
        }
        // Auto-aim zone: 6 x 11 ahead, from 1 behind the player.
        var aimGo = Obj("aim", player);
        Box(aimGo, 6, 3, 11, true, 4.5f);
        aimGo.AddComponent<aim>();
        var detGo = Obj("Car_detected", player);
        Box(detGo, 4, 2, 4, true);
        var det = detGo.AddComponent<Car_detected>();
        var pdet = Obj("player_detected", player);
        var resCar = pdet.AddComponent<Res_Car>();
        resCar.man = new int[0];
        // player_detected carries the car spawner with a radius of 110 and at most 2 cars.
        // spawnbotonwp below receives it as res_car.
        resCar.radius = 110;
        resCar.botMax = 2;
        resCar.count2resp = 1;
        resCar.botAddDelay = 10;
        resCar.MakeBotArroundPlayer = true;
        pdet.AddComponent<Hide_car>();
        var districts = pdet.AddComponent<City_district>();
        // The cross sits 5 ahead of the origin at height 1, and Move_player is given it as cross.
        var cross = Obj("cross", null, 0, 1, 5);
        var arrowGo = Obj("arrow", null, 0, 2, 0);
        // The arrow starts disabled, and Show reports it only while enabled.
        arrowGo.AddComponent<arrow>().enabled = false;

        // ---- cars ----
        var car = PlayerCar(6, 12);
        var carCams = car.GetComponent<Cameras>();
        var van = PlayerCar(-55, -30);
        van.AddComponent<triggervan>();
        // suv_wh is a bare box with no car scripts; it is the car that the second mission boxes
        // take in.
        var suv = Obj("suv_wh", null, 20, 0, -60);
        Box(suv, 2, 1.8f, 4.5f, false);

        // ---- HUD ----
        var game = Ui("Game", null, 960, 540);
        pc.score1 = Txt("score1", game, "");
        pc.score2 = Txt("score2", game, "");
        pc.health1 = Txt("health1", game, "");
        pc.health2 = Txt("health2", game, "");
        // The time, destroy and target labels show only when goals is set, while the kill and
        // deliver labels always start hidden.
        pc.Time1 = Txt("Time1", game, "", goals);
        pc.Time2 = Txt("Time2", game, "", goals);
        pc.Kills1 = Txt("Kills1", game, "", false);
        pc.Kills2 = Txt("Kills2", game, "", false);
        pc.Deliver = Txt("Deliver", game, "", false);
        pc.Destroy1 = Txt("Destroy1", game, "", goals);
        pc.Destroy2 = Txt("Destroy2", game, "", goals);
        pc.targetText = Txt("targetText", game, goals ? "Reach the target" : "", goals);
        // Show's "labels" line prints whichever of these are shown at the time.
        Labels.AddRange(new[] { pc.Time1, pc.Kills1, pc.Deliver, pc.Destroy1, pc.targetText });
        pc.weapontxt = Txt("weapontxt", game, "");
        pc.weaponimage = Img("weaponimage", game);
        pc.weaponImass = new Sprite[7];
        // The sprites are named after the weapons and use the same indices.
        for (int i = 0; i < 7; i++) pc.weaponImass[i] = new Sprite { name = WeaponNames[i] };
        pc.hpbar = Img("hpbar", game).gameObject;
        pc.player = health;
        var banner = Txt("banner", game, "", false);
        gc.miss2 = banner;
        var starsGo = Ui("stars", game);
        Stars = new GameObject[5];
        // The five stars start hidden, and Show counts the active ones.
        for (int i = 0; i < 5; i++) Stars[i] = Img("star" + i, starsGo, false).gameObject;
        starsGo.AddComponent<stars>().star = Stars;
        // Joystick knobs rest at screen (150, 150) and (1770, 150).
        var joyL = Ui("joystick_left", game, -810, -390);
        var joyR = Ui("joystick_right", game, 810, -390);
        // The knobs are children of their sticks, so a zero local position, as RestHidden sets, is
        // their resting place.
        mp.joy1 = (RectTransform)Ui("joy1", joyL).transform;
        mp.joy2 = (RectTransform)Ui("joy2", joyR).transform;
        gc.joysticks = new[] { joyL, joyR };
        control.joystick = joyL;

        var pauseBtn = Button("pause", game, control.button_pause);
        var radioBtn = Button("radio", game, control.button_radio);
        Button("cam", game, control.button_cam);
        // One button is stored in both Control and Car_detected as ugon.
        control.ugon = det.ugon = Button("car", game, control.button_ugon);
        // sign is still null here. The shop button's lambda reads it only when pressed, after it
        // is assigned further down.
        shopopen sign = null;
        // The shop button starts hidden.
        var shopBtn = Button("shop", game, () => sign.openshop(), false);
        control.by_shoot_btn = Ui("shoot_panel", game);
        // The fire button only calls FireDown; "release fire" calls FireUp.
        Button("fire", control.by_shoot_btn, wc.FireDown);
        control.move_btn = Ui("weapon_panel", game);
        pc.wtxt = new Text[7];
        for (int i = 0; i < 7; i++)
        {
            int id = i;
            // Each ammo label is a child of its weapon button, and pc.wtxt follows the weapon
            // order.
            pc.wtxt[i] = Txt("ammo", Button("weapon " + i, control.move_btn, () => wc.ChangeWeaponTo(id)), "");
        }
        control.by_auto_btn = Ui("car_panel", game);
        control.kppD_btn = Button("D", control.by_auto_btn, control.button_kprD);
        control.kppR_btn = Button("R", control.by_auto_btn, control.button_Kprf);
        control.life_bar = Img("life_bar", control.by_auto_btn).gameObject;
        var ch = Img("crosshair", game);
        // The crosshair's ShowHideImage is linked to the car panel.
        ch.gameObject.AddComponent<ShowHideImage>().go = control.by_auto_btn;

        // ---- menus, fader, tutorials ----
        var menus = Ui("Menus", null, 960, 540);
        var pause = control.pause_menu = Panel("pause", menus, false);
        // The resume button also brings the joysticks back, which the pause hid.
        Button("resume", pause, () => { control.button_play(); gc.ShowJOY(); });
        Button("replay", pause, control.button_replay);
        Button("exit", pause, control.button_exit);
        Button("settings", pause, control.Button_Settings);
        // The settings panel is nested in the pause panel, so its buttons also count as under the
        // pause panel while both are open.
        var setting = control.setting = Panel("settings", pause, false);
        Button("wheel", setting, control.Button_RuleControl);
        Button("gyro", setting, control.Button_GiroControl);
        Button("arrows", setting, control.Button_ArrowControl);
        // The end, win and lose panels each get their own "replay" and "exit", so pressing by name
        // acts on the first one shown.
        var end = control.end_menu = Panel("end", menus, false);
        Button("replay", end, control.button_replay);
        Button("exit", end, control.button_exit);
        gc.ScreenWin = Panel("win", menus, false);
        Button("replay", gc.ScreenWin, control.button_replay);
        Button("exit", gc.ScreenWin, control.button_exit);
        gc.ScreenLose = Panel("lose", menus, false);
        Button("replay", gc.ScreenLose, control.button_replay);
        Button("exit", gc.ScreenLose, control.button_exit);
        var toggle = Obj("menu_toggle", game).AddComponent<ShowHideBtn>();
        toggle.g1 = pause;
        toggle.g2 = end;
        toggle.b1 = pauseBtn;
        toggle.b2 = radioBtn;
        toggle.invert = true;

        var shopPanel = gc.shop = Panel("shop", menus, false);
        var shop = shopPanel.AddComponent<Shop>();
        // The shop gets a copy, so changes to its names leave WeaponNames intact.
        shop.weaponName = (string[])WeaponNames.Clone();
        // Prices follow weapon order; for example, the shotgun costs 300.
        shop.price = new[] { 100, 300, 400, 600, 800, 1000, 500 };
        shop.mags = new int[7];
        shop.btnImg = new Image[7];
        shop.btnTxt = new Text[7];
        shop.btnTxt1 = new Text[7];
        shop.btnTxt2 = new Text[7];
        for (int i = 0; i < 7; i++)
        {
            int id = i;
            var b = Button("buy " + i, shopPanel, () => shop.Buy(id));
            shop.btnImg[i] = b.GetComponent<Image>();
            shop.btnTxt[i] = Txt("name", b, "");
            shop.btnTxt1[i] = Txt("name1", b, "");
            shop.btnTxt2[i] = Txt("mags", b, "");
        }
        // Closing the shop hides it, saves the shop prefs and brings the joysticks back. "press
        // close" reaches this through Commands' alias table.
        Button("closeshop", shopPanel, () => { shopPanel.SetActive(false); shop.SaveShopPrefs(); gc.ShowJOY(); });

        var fadeImg = Img("fade", menus);
        // The fade image starts opaque black.
        fadeImg.color = new Color(0, 0, 0, 1);
        var fader = fadeImg.gameObject.AddComponent<ScreenFader>();
        fader.fadeImage = fadeImg;
        // The loading text starts hidden, and the menu branch of Show reads whether its Text is
        // enabled.
        var loadTxt = Txt("loading", menus, "Loading...", false);
        loadTxt.gameObject.AddComponent<loading>().loadingtext = loadTxt.gameObject;
        Obj("sndDie").AddComponent<AudioSource>();
        // The casino fade panel is handed to miss4 as its fader.
        var casinoFade = Panel("casino_fade", menus, false);

        // ---- missions: the markers under one controller, their inner triggers outside it ----
        var missions = Obj("missions");
        var mc = missions.AddComponent<missioncontroller>();
        // Each story mission's own triggers and cars, shown with its marker.
        var inner = new GameObject[5];
        for (int i = 0; i < 5; i++) inner[i] = Obj("mission_objects" + i);
        var tutRoot = Ui("Tutorials", menus);
        var TUTOR = Ui("TUTOR", tutRoot);
        mission0 m0 = null;
        miss1 m1 = null;
        miss2 m2 = null;
        miss3 m3 = null;
        miss4 m4 = null;

        var m0go = Trig("mission0", missions, 0, 30, 4);                // (0, 30)
        m0 = m0go.AddComponent<mission0>();
        m0.TUTOR = TUTOR;
        // Seventeen pages: images 0, 3, 5, 8, 9, 10, 12, 13, 14 and 15 lead on to the next image,
        // and 1, 2, 4, 6, 7, 11 and 16 close the tutorial.
        m0.TutorImage = Tutor("tutor0.", TUTOR, 17, i => m0.CloseTutor(i), new[] { 1, 4, 6, 9, 10, 11, 13, 14, 15, 16 });
        // Select here is the array-returning extension at the end of this class, so car gets the
        // two disabled agents as an array.
        m0.car = new[] { Obj("police", inner[0], 30, 0, 95, false), Obj("police", inner[0], 36, 0, 95, false) }
            .Select(g => { Box(g, 2, 1.5f, 4, false); var a = g.AddComponent<NavMeshAgent>(); a.enabled = false; return a; });
        var m1go = Trig("miss1", missions, 40, 30, 4);                  // (40, 30)
        m1 = m1go.AddComponent<miss1>();
        // With no continuation pages, every image of this tutorial closes it.
        m1.TutorImage = Tutor("tutor1.", Ui("TUTOR1", tutRoot), 4, i => m1.CloseTutor(i), new int[0]);
        var m2go = Trig("miss2", missions, -40, 30, 4);                 // (-40, 30)
        m2 = m2go.AddComponent<miss2>();
        m2.TutorImage = Tutor("tutor2.", Ui("TUTOR2", tutRoot), 3, i => m2.CloseTutor(i), new int[0]);
        var m3go = Trig("miss3", missions, 40, -40, 4);                 // (40, -40)
        m3 = m3go.AddComponent<miss3>();
        m3.TutorImage = Tutor("tutor3.", Ui("TUTOR3", tutRoot), 3, i => m3.CloseTutor(i), new int[0]);
        m3.car = new[] { Obj("police", inner[3], 80, 0, -60, false), Obj("police", inner[3], 86, 0, -60, false) }
            .Select(g => { Box(g, 2, 1.5f, 4, false); var a = g.AddComponent<NavMeshAgent>(); a.enabled = false; return a; });
        var m4go = Trig("miss4", missions, -40, -40, 4);                // (-40, -40)
        m4 = m4go.AddComponent<miss4>();
        m4.TutorImage = Tutor("tutor4.", Ui("TUTOR4", tutRoot), 3, i => m4.CloseTutor(i), new int[0]);
        m4.fader = casinoFade;
        var runGo = Trig("missionRUn", missions, 0, 80, 4);             // (0, 80)
        var run = runGo.AddComponent<missionRUn>();
        var killGo = Trig("missiondestroy", missions, -80, 80, 4);      // (-80, 80)
        var kill = killGo.AddComponent<missiondestroy>();
        // The kill mission shows and hides the two kill labels.
        kill.kills1 = pc.Kills1.gameObject;
        kill.kills2 = pc.Kills2.gameObject;

        m0.mission = Obj("marker", m0go);
        m1.mission = Obj("marker", m1go);
        m2.mission = Obj("marker", m2go);
        m3.mission = Obj("marker", m3go);
        m4.mission = Obj("marker", m4go);
        Obj("marker", runGo);
        Obj("marker", killGo);
        // A second box, 10 ahead of the marker, takes the delivered suv_wh once the first is off.
        foreach (var m in new[] { m0go, m1go, m2go }) Box(m, 6, 3, 6, true, 10);
        // The story missions wait hidden; the "level1" scene hands them to GameController, which shows
        // one (level2 has goals instead).
        var story = new[] { m0go, m1go, m2go, m3go, m4go };
        for (int i = 0; i < 5; i++)
        {
            // Each story marker and its objects start hidden.
            story[i].SetActive(false);
            inner[i].SetActive(false);
        }
        // In level2 the story missions are never handed over, so they stay hidden.
        if (!goals)
        {
            gc.storyMissions = story;
            gc.storyObjects = inner;
        }
        // Every mission writes to the one shared banner, which Show reports when it is shown.
        m0.miss = m1.miss = m2.miss = m3.miss = m4.miss = run.miss = kill.miss = banner;
        m0.player = m1.player = m2.player = m3.player = m4.player = player;

        // Tutorial route (-15, 50) -> (-15, 70) -> startbag (50, 90) -> bag (70, 100).
        var bag = Trig("bag", inner[0], 70, 100, 2, false);
        // The bag trigger starts inactive, and startbag is given it. Of the route, only
        // next_point1 starts active.
        bag.AddComponent<miss0bag>().bot = new[] { cop, cop };
        var sb = Trig("startbag", inner[0], 50, 90, 4, false);
        sb.AddComponent<startbag>().bag = bag;
        var np2 = Trig("next_point2", inner[0], -15, 70, 3, false);
        np2.AddComponent<next_point>().next_WP = sb;
        Trig("next_point1", inner[0], -15, 50, 3).AddComponent<next_point>().next_WP = np2;
        Trig("trigpistol", inner[1], 55, 45, 3).AddComponent<trigpistol>().bot = new[] { cop };
        m1.target = Trig("trigend", inner[1], 90, 60, 4);
        m1.target.AddComponent<trigend>();
        m2.target = Trig("trigshop", inner[2], 30, -20, 4);
        m2.target.AddComponent<trigshop>();
        m3.target = Trig("trigtalk", inner[3], 70, -70, 3);
        m3.target.AddComponent<trigtalk>();
        m4.target = Trig("trigcasino", inner[4], -90, -20, 6);
        m4.target.AddComponent<trigcasino>();
        // _point starts inactive at (0, 0, 300), directly below icon_point.
        run._point = Obj("_point", null, 0, 0, 300, false);

        // ---- shop sign (15, -20) ----
        var signGo = Trig("shop_sign", null, 15, -20, 6);
        // The assignment here is what the shop button's lambda reads when pressed.
        sign = signGo.AddComponent<shopopen>();
        sign.shopbtn = shopBtn;
        var glass = Obj("shop_glass", null, 15, 3, -20);
        glass.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "glass" };
        glass.AddComponent<SetRenderQueue>();

        // ---- people (-60, -75) ----
        var rm = Obj("res_man", null, -60, 0, -75).AddComponent<Res_Man>();
        rm.bot = new[] { man, woman };
        rm.botMax = 6;
        // The man array length matches botMax.
        rm.man = new int[6];
        rm.radius = 15;
        rm.botAddDelay = 3;
        rm.MakeBotArroundPlayer = true;
        // Four man points form a square, x -80 to -40 and z -90 to -60, around the spawner.
        foreach (var (x, z) in new[] { (-80f, -90f), (-40f, -90f), (-80f, -60f), (-40f, -60f) })
        {
            var p = Obj("point_man", null, x, 0, z);
            p.tag = "ManPoint";
            p.AddComponent<MeshRenderer>();
            p.AddComponent<Point>();
        }
        var runner = Obj("runner", null, -20, 0, -90);
        runner.tag = "run";
        runner.AddComponent<Animator>();
        runner.AddComponent<RunForPeoples>();
        var pm = Obj("prefabmaster").AddComponent<prefabmaster>();
        pm.bloodman = bloodman;
        pm.bloodwoman = bloodwoman;
        pm.blood = blood;

        // ---- traffic on the ring road ----
        var traffic = Obj("traffic");
        var sp = traffic.AddComponent<spawnbotonwp>();
        sp.maxbot = 4;
        sp.RandomCount = 3;
        sp.res_car = resCar;
        sp.lowDist = 40;
        sp.HightDist = 250;
        sp.carmass = new List<Car>();
        // Point i is at (rx[i], rz[i]), going round the ring: 0 is (0, 120), 1 is (120, 120), 2 is
        // (120, 0), and so on to 7 at (-120, 120).
        float[] rx = { 0, 120, 120, 120, 0, -120, -120, -120 }, rz = { 120, 120, 0, -120, -120, -120, 0, 120 };
        var wps = new WP[8];
        for (int i = 0; i < 8; i++)
        {
            var g = Obj("point_car", traffic, rx[i], 0, rz[i]);
            g.tag = "WP";
            wps[i] = g.AddComponent<WP>();
        }
        for (int i = 0; i < 8; i++)
        {
            // The links wrap around: point 7's next is point 0, and point 0's previous is point 7.
            wps[i].next_wps = new List<Transform> { wps[(i + 1) % 8].transform };
            wps[i].prev_wps = new[] { wps[(i + 7) % 8].transform };
            wps[i].gameObject.AddComponent<Point_car>().next = new[] { wps[(i + 1) % 8].gameObject };
        }
        // The two middle crossings also lead back the other way.
        wps[2].next_wps.Add(wps[1].transform);
        wps[6].next_wps.Add(wps[5].transform);

        // ---- city: districts, trees, buildings, water ----
        districts.district = new[] { Obj("district_center"), Obj("district_north", null, 0, 0, 200), Obj("district_east", null, 200, 0, 0) };
        Obj("trees").AddComponent<treeopt>().dist = 150;
        foreach (var (x, z) in new[] { (10f, 20f), (10f, 40f), (10f, 60f), (-10f, -20f), (-10f, -40f), (-10f, -60f), (50f, 0f), (-50f, 0f), (0f, -100f) })
            Obj("tree", null, x, 0, z).tag = "TREE";
        var buildings = Obj("buildings");
        buildings.AddComponent<startoffmesh>();
        foreach (var (x, z) in new[] { (60f, -10f), (-55f, 55f) })
        {
            var b = Obj("building", buildings, x, 0, z);
            b.AddComponent<MeshFilter>();
            b.AddComponent<MeshRenderer>();
            Box(b, 10, 20, 10, false);
        }
        var water = Obj("Water", null, 60, -1, -95);                    // lake x 40..80, z -110..-80
        Box(water, 40, 2, 30, true);
        var waterMat = new Material { name = "water" };
        waterMat.SetVector("WaveSpeed", new Vector4(0.5f, 0.3f, 0.2f, 0.1f));
        waterMat.SetFloat("_WaveScale", 1);
        water.AddComponent<MeshRenderer>().sharedMaterial = waterMat;
        water.AddComponent<WaterBasic>();

        // ---- map: camera and markers following player_detected ----
        var mapCam = Obj("MapCamera", null, 0, 100, 0);
        // An orthographic size of 60 shows 120 units vertically, half the 240 width of the ring.
        mapCam.AddComponent<Camera>().orthographicSize = 60;
        mapCam.AddComponent<point_char>();
        Obj("map_frame", mapCam).AddComponent<sizechange>();
        Comp<point_char>("map_player", null, 0, 90, 0).type = 1;
        // Both icons follow player_detected; icon_run hangs above missionRUn at (0, 80).
        Comp<posttranslate>("icon_run", null, 0, 90, 80).point = pdet.transform;
        Comp<posttranslate>("icon_point", null, 0, 90, 300).point = pdet.transform;

        // ---- decorations and helpers ----
        Obj("pickup", null, 25, 1, 5).AddComponent<rotate>();
        Comp<rotateHelic>("rotor", Obj("helicopter", null, -30, 40, 20), 0, 2, 0);
        var turret = Obj("turret", null, 90, 0, -30);
        turret.AddComponent<Rigidbody>().isKinematic = true;
        turret.AddComponent<rotateTurrel>().isActive = true;
        Obj("beacon", null, 0, 8, 80).AddComponent<scaler>();
        var helpers = Obj("spawn_helpers");
        Obj("spawn_a", helpers);
        Obj("spawn_b", helpers).tag = "EditorOnly";
        Obj("spawn_c", helpers).tag = "Undefinded";
        Obj("helper_check").AddComponent<findunfindened>().parent = helpers;
        var dancer = Obj("dancer", null, -25, 0, -95);
        // The animator is added to the dancer itself and handed to TestAnim.
        dancer.AddComponent<TestAnim>().animator = dancer.AddComponent<Animator>();
        dancer.GetComponent<TestAnim>().value = 2;
        var street = Obj("street_sound", null, 0, 0, -30);
        var rs = street.AddComponent<RandomSound>();
        rs.snd = street.AddComponent<AudioSource>();
        rs.sounds = Clips(3);
        var walker = Obj("walker", null, -20, 0, 100);
        walker.AddComponent<CharacterController>();
        walker.AddComponent<movetest>();

        // ---- wiring ----
        control.camera = camGo;
        control.my_camera = cam;
        cam.target = view5.transform;
        control.CarCamera = rcc;
        // The indices must line up: 0 to 4 are the car's views, 5 is view_back and 6 is view_eyes.
        control.View = new[] { carCams.View[0], carCams.View[1], carCams.View[2], carCams.View[3], carCams.View[4], view5, view6 };
        control.Player = player;
        control.player_detected = pdet;
        control.player_mesh = model;
        control.car_body = carCams.car_body;
        control.car_salon = carCams.car_salon;
        control.screenFader = fader;
        gc.playerController = pc;
        mp.animator = anim;
        mp.control = control;
        mp.wpc = wc;
        mp.body = model.transform;
        mp.cross = cross;
        mp.crossCanvas = (RectTransform)ch.transform;
        mp.view = view5;
        mp.cam = cam;
        mp.speedMove = 10;
        det.control = control;
        dp.control = control;
        dp.player = player;
        // These aliases are the names Commands.Find checks first.
        Alias["player"] = player;
        Alias["car"] = car;
        Alias["van"] = van;

        // ---- level goals (level2): reach (100, 0, 100), wreck one car, or last 180 s ----
        if (goals)
        {
            // The three goals are set together: reach the target_point at (100, 0, 100), destroy
            // one object, and the 180 timer.
            pc.missionFlag_Distance = true;
            pc.mission_Target = new Vector3(100, 0, 100);
            Obj("target_point", null, 100, 0, 100);
            pc.missionFlag_ObjectDestruction = true;
            pc.missionFlag_ObjectDestructionNeed = 1;
            pc.missionFlag_Timer = true;
            pc.mission_Timer = 180;
            pc.winorloose = true;
        }
    }

    static T[] Select<T>(this GameObject[] gos, Func<GameObject, T> f)
    {
        // The result has the same length and order as gos.
        var r = new T[gos.Length];
        for (int i = 0; i < gos.Length; i++) r[i] = f(gos[i]);
        return r;
    }
}
