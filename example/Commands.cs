// Typed commands: each Run call does one and returns the text to print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Run splits a typed line into words and dispatches on the first one. Each helper returns its own
/// reply text, and a FormatException from any number parse falls back to the help text.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Help is the reply for an unknown verb, a wrong word count or a bad number, so every usage
    /// error prints the full list of commands.
    /// </summary>
    public const string Help = "commands: buttons | press <button> [arg] | release fire | stick left|right <x> <y> | " +
        "move <object> <x> <y> <z> | move <object> to <object> | where <object> | wait <n>[s] | axis <name> <value> | key <name> | " +
        "pref <key> <value> | show | quit";

    /// <summary>Set by quit.</summary>
    public static bool Quit;

    /// <summary>
    /// The invariant culture makes "1.5" parse as one and a half on any machine locale, and it
    /// prints floats with a dot.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static string Run(string line)
    {
        // Splitting on spaces and tabs with empty entries removed turns "  move  car 1 2 3" into
        // five words. A null line becomes an empty array.
        string[] w = (line ?? "").Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank input gets an empty reply rather than the help text.
        if (w.Length == 0) return "";
        try
        {
            switch (w[0])
            {
                case "buttons":
                    // Several shown buttons can share a name, such as "replay" and "exit" on
                    // different panels, so each name is listed once.
                    return "buttons: " + string.Join(", ", Shown().Select(b => b.Name).Distinct());
                case "press":
                    // Button names can contain spaces ("weapon 3", "buy 0"), so every word after
                    // "press" is joined back together.
                    return w.Length > 1 ? Press(string.Join(" ", w.Skip(1))) : Help;
                case "release":
                    var wc = UnityEngine.Object.FindObjectOfType<WeaponController>();
                    // Only "release fire" is understood. It pairs with pressing "fire", whose
                    // action calls FireDown, so firing goes on until this runs.
                    if (w.Length < 2 || w[1] != "fire" || wc == null) return "nothing to release";
                    wc.FireUp();
                    return "released fire";
                case "stick":
                    // This needs exactly "stick side x y". A non-numeric x or y throws in F and
                    // ends up as the help text.
                    return w.Length == 4 ? Stick(w[1], F(w[2]), F(w[3])) : Help;
                case "move":
                    return Move(w);
                case "where":
                    if (w.Length < 2) return Help;
                    // Object names can contain spaces ("Main Camera"), so the rest of the line is
                    // joined back together.
                    string n = string.Join(" ", w.Skip(1));
                    var g = Find(n);
                    // "(hidden)" is added when the object or any ancestor is inactive, because
                    // activeInHierarchy is false in both cases.
                    return g == null ? "no object " + n : g.name + ": " + g.transform.position + " rot " + g.transform.eulerAngles +
                        " scale " + g.transform.localScale + (g.activeInHierarchy ? "" : " (hidden)");
                case "wait":
                    return w.Length == 2 ? Wait(w[1]) : Help;
                case "axis":
                    if (w.Length != 3) return Help;
                    Host.SetAxis(w[1], F(w[2]));
                    // The echo repeats the typed word, not the parsed float.
                    return "axis " + w[1] + " = " + w[2];
                case "key":
                    if (w.Length != 2) return Help;
                    Host.SetKeyDown(w[1]);
                    return "key " + w[1] + " down next frame";
                case "pref":
                    if (w.Length != 3) return Help;
                    // A non-integer value throws FormatException and gives the help text. Reading
                    // the pref back shows the value as stored.
                    PlayerPrefs.SetInt(w[1], int.Parse(w[2], Inv));
                    return "saved " + w[1] + " = " + PlayerPrefs.GetInt(w[1]);
                case "show":
                    return Show();
                case "quit":
                    // Quit is set only here.
                    Quit = true;
                    return "bye";
            }
        }
        catch (FormatException)
        {
        }
        // This is reached by an unknown verb or by a FormatException caught above.
        return Help;
    }

    /// <summary>
    /// This throws FormatException for anything that is not a number, and Run turns that into the
    /// help text.
    /// </summary>
    static float F(string s) => float.Parse(s, Inv);

    /// <summary>The buttons shown; an open panel (a menu, the shop, a tutorial) covers the HUD, so then only
    /// its own buttons take presses.</summary>
    static IEnumerable<Btn> Shown()
    {
        var open = Scenes.Panels.Select(p => p.Value).Where(p => p != null && p.activeInHierarchy).ToList();
        // With no panel open, every active button counts. With one or more open, only buttons at
        // or below an open panel count. For example, while the pause panel is open the HUD "fire"
        // button is left out, but the pause panel's "resume" button is kept.
        return Scenes.Buttons.Where(b => b.Go != null && b.Go.activeInHierarchy && (open.Count == 0 || open.Any(p => Under(b.Go.transform, p.transform))));
    }

    /// <summary>
    /// This walks from t up through its parents, so it is true when panel is t itself or any
    /// ancestor of t.
    /// </summary>
    static bool Under(Transform t, Transform panel)
    {
        for (; t != null; t = t.parent)
            if (t == panel) return true;
        return false;
    }

    // Other names a shown button answers to when nothing shown has the name itself.
    static readonly Dictionary<string, string> Also = new Dictionary<string, string> { { "play", "resume" }, { "close", "closeshop" } };

    static string Press(string name)
    {
        Host.RunPendingStarts();
        var b = Shown().FirstOrDefault(x => x.Name == name);
        if (b == null && Also.TryGetValue(name, out var other)) b = Shown().FirstOrDefault(x => x.Name == other);
        // These messages tell apart a known button that is inactive or covered by an open panel
        // from a name that no button has.
        if (b == null)
            return Scenes.Buttons.Any(x => x.Name == name) ? name + " is not shown" : "no button " + name;
        try
        {
            b.Act();
        }
        catch (Exception e)
        {
            // As the engine does for scripts: the exception is logged and play goes on.
            Debug.LogError(e.GetType().Name + ": " + e.Message + " (in press " + name + ")");
        }
        // The reply says "pressed" even when the action threw; the error appears only in the log.
        return "pressed " + name;
    }

    static string Stick(string side, float x, float y)
    {
        Host.RunPendingStarts();
        // This is null in scenes without the player, for example the main menu.
        var mp = UnityEngine.Object.FindObjectOfType<Move_player>();
        if (mp == null) return "no joysticks here";
        // Any side other than "left" picks joy2 here, so an unknown side is first checked against
        // the right stick's visibility before it falls through to Help.
        var joy = side == "left" ? mp.joy1 : mp.joy2;
        if (!joy.gameObject.activeInHierarchy) return "the " + side + " stick is not shown";
        if (side == "left")
        {
            // The knob moves 50 units per unit of input from joystart, and z is kept. For example,
            // x = 1 and y = -0.5 put it at joystart + (50, -25).
            mp.joy1.position = new Vector3(mp.joystart.x + x * 50, mp.joystart.y + y * 50, mp.joy1.position.z);
        }
        else if (side == "right")
        {
            // On the right stick, x goes straight to the LookAround axis. y only moves the knob
            // vertically, and its horizontal position stays at joyHorstart.x.
            Host.SetAxis("LookAround", x);
            mp.joy2.position = new Vector3(mp.joyHorstart.x, mp.joyHorstart.y + y * 50, mp.joy2.position.z);
        }
        else return Help;
        return "stick " + side + " " + x.ToString(Inv) + " " + y.ToString(Inv);
    }

    /// <summary>An object by alias (player, car, van), by name among the scene's objects (inactive too),
    /// or by the start of its name (spawned copies are named "...(Clone)").</summary>
    public static GameObject Find(string name)
    {
        // An alias that has been destroyed compares equal to null under Unity's equality, so the
        // search falls through to the name lookups.
        if (Scenes.Alias.TryGetValue(name, out var a) && a != null) return a;
        foreach (var go in Scenes.All)
            if (go != null && go.name == name) return go;
        // GameObject.Find returns only active objects, which is why the Scenes.All pass above
        // covers inactive ones.
        var found = GameObject.Find(name);
        if (found != null) return found;
        // This is a prefix match over active transforms, taking whichever comes first. So "ai_man"
        // matches a spawned "ai_man(Clone)".
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.name.StartsWith(name, StringComparison.Ordinal)) return t.gameObject;
        return null;
    }

    static string Move(string[] w)
    {
        // "move a x y z" is five words and "move a to b" is four.
        if (w.Length != 4 && w.Length != 5) return Help;
        var go = Find(w[1]);
        if (go == null) return "no object " + w[1];
        Vector3 p;
        // Four words without "to" in the middle fall through to Help.
        if (w.Length == 4 && w[2] == "to")
        {
            var other = Find(w[3]);
            if (other == null) return "no object " + w[3];
            p = other.transform.position;
        }
        else if (w.Length == 5)
            p = new Vector3(F(w[2]), F(w[3]), F(w[4]));
        else return Help;
        // Only the world position is set; rotation and scale stay as they were.
        go.transform.position = p;
        return "moved " + go.name + " to " + p;
    }

    static string Wait(string arg)
    {
        int frames;
        if (arg.EndsWith("s"))
        {
            float s = F(arg.Substring(0, arg.Length - 1));
            // A second counts as 60 frames, divided by timeScale when it is positive. For example,
            // "2s" at timeScale 0.5 gives 240 frames, and at timeScale 0 it gives 120.
            frames = (int)Math.Round(Time.timeScale > 0 ? s * 60 / Time.timeScale : s * 60);
        }
        else frames = int.Parse(arg, Inv);
        // A count of zero or less runs no frames.
        for (int i = 0; i < frames; i++)
        {
            // This runs before every frame, so a stick hidden during the wait reads zero on that
            // same frame.
            RestHidden();
            Host.Frame();
        }
        return "waited " + frames + " frames";
    }

    /// <summary>A hidden stick sends nothing: it reads 0, its knob back at the stick's centre, until it
    /// is shown and pushed again.</summary>
    static void RestHidden()
    {
        var mp = UnityEngine.Object.FindObjectOfType<Move_player>();
        if (mp == null) return;
        // A zero local position puts the knob at the centre of its parent stick.
        if (!mp.joy1.gameObject.activeInHierarchy) mp.joy1.localPosition = Vector3.zero;
        if (!mp.joy2.gameObject.activeInHierarchy)
        {
            mp.joy2.localPosition = Vector3.zero;
            // The right stick feeds LookAround in Stick, so hiding that stick also zeroes the
            // axis.
            Host.SetAxis("LookAround", 0);
        }
    }

    /// <summary>
    /// A component counts as shown when it is active in the hierarchy and, if it is a Behaviour
    /// such as Text, also enabled.
    /// </summary>
    static bool Shown(Component c) => c != null && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);

    static string Show()
    {
        var o = new List<string>();
        string scene = SceneManager.GetActiveScene().name;
        o.Add("scene: " + scene);
        o.Add("timeScale: " + Time.timeScale.ToString(Inv));
        var mm = UnityEngine.Object.FindObjectOfType<menu_manager>();
        // A menu_manager means the menu scene, so only menu state is reported and the method
        // returns early.
        if (mm != null)
        {
            // The level panel is checked first, so it is reported when both panels are active.
            o.Add("panel: " + (mm.LevelMenu.activeSelf ? "levels" : mm.MainMenu.activeSelf ? "main" : "none"));
            var open = new List<string>();
            var locked = new List<string>();
            // An active lvlButtonback marks its level as locked. Levels are numbered from 1, so an
            // active index 0 prints "locked: 1".
            for (int i = 0; i < mm.lvlButtonback.Length; i++) (mm.lvlButtonback[i].activeSelf ? locked : open).Add((i + 1).ToString());
            o.Add("unlocked: " + string.Join(" ", open));
            o.Add("locked: " + string.Join(" ", locked));
            o.Add("loading: " + (mm.textLoading.GetComponent<Text>().enabled ? "shown" : "hidden"));
            return string.Join("\n", o);
        }
        var pc = UnityEngine.Object.FindObjectOfType<PlayerController>();
        var c = Control.GameController;
        if (pc != null)
        {
            o.Add("cash: " + pc.score1.text + " (money " + pc.money + ")");
            o.Add("health: " + pc.health1.text + " (hp " + pc.player.health + ", bar " + pc.hpbar.transform.localScale.x.ToString("0.00", Inv) + ")");
            var wc = pc.GetComponent<WeaponController>();
            var cw = wc.weapons[wc.currentWeaponId];
            // The second number is bulletsMag times bulletsMagSize.
            o.Add("weapon: " + wc.currentWeaponId + " " + Scenes.WeaponNames[wc.currentWeaponId] + " " + cw.bulletsInMag + "/" + cw.bulletsMag * cw.bulletsMagSize +
                  (cw.canFire ? "" : " (cannot fire)") + (wc.isFire ? " (firing)" : "") + (cw.target != null ? " (target " + cw.target.name + ")" : ""));
            o.Add("weapon label: " + pc.weapontxt.text + " | ammo: " + string.Join(" ", pc.wtxt.Select(t => t.text)));
        }
        if (c != null)
        {
            var gc = UnityEngine.Object.FindObjectOfType<GameController>();
            // The stars count is the number of star images that are active themselves.
            o.Add("wanted: " + c.status + " (stars " + Scenes.Stars.Count(s => s != null && s.activeSelf) + ", aggression " + c.aggression +
                  ", bots " + (gc != null ? gc.botNum : 0) + ")" + (c.mission ? " (mission)" : ""));
            if (gc != null && Shown(gc.miss2)) o.Add("banner: " + gc.miss2.text);
            var labels = Scenes.Labels.Where(Shown).Select(t => t.text).ToList();
            if (labels.Count > 0) o.Add("labels: " + string.Join(" | ", labels));
            // The player rides as a child of the car (the car panel hides while paused).
            bool inCar = pc != null && pc.transform.parent != null;
            // The car line needs both the player to be parented and car_transform to be set.
            if (inCar && c.car_transform != null)
            {
                var dc = c.car_transform.GetComponent<Damage_car>();
                o.Add("car: in " + c.car_transform.name + (c.car_transform.GetComponent<triggervan>() != null ? " (van)" : "") + " at " + c.car_transform.position + ", engine " +
                      (c.carcontroll.engineRunning ? "running" : "off") + ", controller " + (c.carcontroll.enabled ? "on" : "off") +
                      (dc != null ? ", health " + dc.health : "") + ", gear " + (c.kppR_btn.activeSelf ? "R" : "D"));
            }
            else
                o.Add("car: on foot");
            // These counts come from FindObjectsOfType, which returns active objects only.
            o.Add("city: people " + UnityEngine.Object.FindObjectsOfType<Ai_Man>().Length + ", traffic " +
                  UnityEngine.Object.FindObjectsOfType<Car>().Length);
            var arrow = UnityEngine.Object.FindObjectOfType<arrow>();
            if (arrow != null && arrow.enabled) o.Add("arrow: at " + arrow.transform.position + " pointing to " + arrow.target);
            o.Add("radio: " + (c.radio_source.isPlaying ? "on" : "off") + " | cam: " + c.cam + " | steering: " +
                  (Control.rulecontrol ? "wheel" : Control.girocontrol ? "gyro" : "arrows"));
        }
        o.Add("panels: " + string.Join(" ", Scenes.Panels.Where(p => p.Value != null && p.Value.activeInHierarchy).Select(p => p.Key)));
        // GameObject.Find finds only active objects, so an inactive "loading" text adds no line
        // here.
        var loading = GameObject.Find("loading");
        if (loading != null && loading.GetComponent<Text>().enabled) o.Add("loading: shown");
        if (pc != null) o.Add("player: " + pc.transform.position);
        return string.Join("\n", o);
    }
}
