// The scenes of the example: "menu" and one city for "level1" and "level2". Every build clears and
// refills the button registry and the lookup lists, since the objects die with the scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>An on-screen button: what its OnClick does, shown while its object is active in hierarchy.</summary>
public class Btn
{
    public string Name;
    public GameObject Go;
    /// <summary>
    /// The action a press runs; the button object itself carries only an Image.
    /// </summary>
    public Action Act;
}

public static partial class Scenes
{
    /// <summary>
    /// Filled by Button in build order and used to find a button by name.
    /// </summary>
    public static List<Btn> Buttons = new List<Btn>();
    /// <summary>Every scene object the build made (inactive ones too), for lookups by name.</summary>
    public static List<GameObject> All = new List<GameObject>();
    /// <summary>Short names for objects that share a name: player, car, van.</summary>
    public static Dictionary<string, GameObject> Alias = new Dictionary<string, GameObject>();
    /// <summary>Panels that show reports when shown (pause, shop, tutorials...).</summary>
    public static List<KeyValuePair<string, GameObject>> Panels = new List<KeyValuePair<string, GameObject>>();
    /// <summary>Mission labels that show reports when shown and enabled.</summary>
    public static List<Text> Labels = new List<Text>();
    public static GameObject[] Stars = new GameObject[0];
    /// <summary>
    /// This is true only while Prefab's make runs, so that Obj keeps prefab objects out of All.
    /// </summary>
    static bool inPrefab;

    /// <summary>
    /// Both levels use one builder, and the bool chooses between the two versions.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("menu", BuildMenu);
        Host.RegisterScene("level1", () => BuildLevel(false));
        Host.RegisterScene("level2", () => BuildLevel(true));
    }

    /// <summary>
    /// Each collection is replaced with a new one, so lookups see only the scene being built; every
    /// builder calls this first.
    /// </summary>
    static void Begin()
    {
        Buttons = new List<Btn>();
        All = new List<GameObject>();
        Alias = new Dictionary<string, GameObject>();
        Panels = new List<KeyValuePair<string, GameObject>>();
        Labels = new List<Text>();
        Stars = new GameObject[0];
    }

    // ---- helpers ----

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true, bool rect = false)
    {
        var go = new GameObject(name);
        if (rect) go.AddComponent<RectTransform>();
        // The parent is set before localPosition, so x, y and z are measured from the parent.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        // An inactive object gets no Awake at load time, because the host wakes only objects that
        // are active in the scene.
        if (!active) go.SetActive(false);
        if (!inPrefab) All.Add(go);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        return Obj(name, parent, x, y, 0, active, true);
    }

    static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger, float cz = 0)
    {
        var b = go.AddComponent<BoxCollider>();
        b.size = new Vector3(sx, sy, sz);
        // This centre puts the bottom of the box at the object's origin; with sy 2 the centre is 1
        // and the box spans 0 to 2.
        b.center = new Vector3(0, sy / 2, cz);
        b.isTrigger = trigger;
        return b;
    }

    static Text Txt(string name, GameObject parent, string text, bool enabled = true)
    {
        var t = Ui(name, parent).AddComponent<Text>();
        t.text = text;
        // If enabled is false, the label exists but shows nothing.
        t.enabled = enabled;
        return t;
    }

    static Image Img(string name, GameObject parent, bool active = true)
    {
        return Ui(name, parent, 0, 0, active).AddComponent<Image>();
    }

    static GameObject Button(string name, GameObject parent, Action act, bool active = true)
    {
        var go = Img(name, parent, active).gameObject;
        // A press runs act through this registry entry, looked up by name.
        Buttons.Add(new Btn { Name = name, Go = go, Act = act });
        return go;
    }

    static GameObject Panel(string name, GameObject parent, bool active = true)
    {
        var go = Img(name, parent, active).gameObject;
        // The name is stored with the panel, so panels can be found by name.
        Panels.Add(new KeyValuePair<string, GameObject>(name, go));
        return go;
    }

    static GameObject Prefab(string path, Func<GameObject> make)
    {
        // make must build the whole tree before inPrefab is reset; RegisterPrefab then takes the
        // tree out of the scene.
        inPrefab = true;
        var go = make();
        inPrefab = false;
        Host.RegisterPrefab(path, go);
        return go;
    }

    static AudioClip[] Clips(int n)
    {
        var a = new AudioClip[n];
        // The clips are named clip0 up to clip(n-1).
        for (int i = 0; i < n; i++) a[i] = new AudioClip { name = "clip" + i };
        return a;
    }

    static T Comp<T>(string name, GameObject parent, float x, float y, float z) where T : Component
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    // ---- menu ----

    static void BuildMenu()
    {
        Begin();
        var canvas = Ui("Canvas", null, 960, 540);
        var mm = Obj("menu_manager").AddComponent<menu_manager>();
        var main = Panel("MainMenu", canvas);
        var lvl = Panel("LevelMenu", canvas);
        mm.MainMenu = main;
        mm.LevelMenu = lvl;
        Button("play", main, () => { mm.ShowPanel(lvl); mm.HidePanel(main); });
        Button("back", lvl, () => { mm.ShowPanel(main); mm.HidePanel(lvl); });
        mm.lvlButton = new GameObject[15];
        mm.lvlButtonback = new GameObject[15];
        for (int i = 0; i < 15; i++)
        {
            // The lambda captures a copy made for each pass. The shared loop variable would give
            // every button the value 15 once the loop ends, so with id each button gets its own
            // level from 1 to 15.
            int id = i + 1;
            var b = Button("level " + id, lvl, () => mm.LoadLevel(id));
            // Five columns and three rows, 200 apart. For i = 7 the column is 2 and the row is 1,
            // which gives (0, 0).
            b.transform.localPosition = new Vector3(-400 + (i % 5) * 200, 200 - (i / 5) * 200, 0);
            Txt("Text", b, id.ToString());
            mm.lvlButton[i] = b;
            // The lock image starts inactive as a child of the button.
            mm.lvlButtonback[i] = Img("lock", b, false).gameObject;
        }
        mm.textLoading = Txt("textLoading", canvas, "Loading...", false).gameObject;
        // This matches the fifteen level buttons.
        mm.playerInfo.LevelMax = 15;
    }
}
