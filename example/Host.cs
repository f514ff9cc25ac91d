// The start: a console host playing the engine's part. It builds the menu (scene 0) and the missions (scene 1)
// as their scene files would, runs frames at 60 a second, and turns typed lines into button presses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Only objects made by Obj land here, and Show lists only these; the mission buttons and the
    /// level start points are made with new GameObject and stay out.
    /// </summary>
    public static List<GameObject> objects = new List<GameObject>(); // the scene's objects
    /// <summary>
    /// Run's default case looks commands up on this; Build sets it to null first, so in scene 2
    /// every other word fails with "no command".
    /// </summary>
    public static MonoBehaviour manager; // the scene's manager; none in scene 2

    /// <summary>
    /// Build hands this object to Unload, so its two behaviours and their invokes outlive every
    /// scene change; a second Boot makes a new one, and the Build inside that Boot drops the old
    /// one's behaviours.
    /// </summary>
    static GameObject ads; // the two ad managers, kept across scene loads
    /// <summary>
    /// Array lengths that Fill gives by field name: Panels becomes five objects, Panels0 to
    /// Panels4; a public array field missing here makes Fill throw on the lookup.
    /// </summary>
    static Dictionary<string, int> sizes = new Dictionary<string, int>
    {
        { "Panels", 5 }, { "GunsStatus", 5 }, { "LevelPanels", 7 }, { "m_levels", 20 }, { "Missions", 20 }, { "Guns", 5 }
    };

    static void Main()
    {
        Boot();
        // One frame before reading input, so scene 0's behaviours have had Awake and Start when
        // the first line arrives.
        Frame();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            // A failing command is printed and the loop goes on; GetBaseException reaches past the
            // TargetInvocationException that reflective calls wrap around the real error.
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.GetBaseException().Message); }
        }
    }

    // the ad managers, and scene 0
    public static void Boot()
    {
        ads = new GameObject("Ads");
        ads.AddComponent<AdsManager>();
        ads.AddComponent<AplovinAd>();
        Build(0);
    }

    // drops the old scene and builds the new one
    public static void Build(int scene)
    {
        // Unload comes first, so the old scene's behaviours get no more Update or invokes; only
        // the ads object's behaviours are kept.
        MonoBehaviour.Unload(ads);
        objects.Clear();
        manager = null;
        SceneManager.active = scene;
        // Reset, so Frame does not build the same scene again.
        SceneManager.requested = -1;
        if (scene == 0)
            BuildMenu();
        else if (scene == 1)
            BuildLevel();
        else
            Console.WriteLine("Scene " + scene + " (survival) has no code in this project: an empty scene.");
    }

    static GameObject Obj(string name, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.SetActive(active);
        objects.Add(o);
        return o;
    }

    static object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
            return Obj(name);
        // A component type gets a fresh object holding one such component; any other type, such as
        // string or Level, gives null, and BuildLevel fills those in itself.
        return type.IsSubclassOf(typeof(Component)) ? Obj(name).AddComponent(type) : null;
    }

    // each public object, component and array field still empty gets new objects named after the field
    static void Fill(MonoBehaviour m)
    {
        foreach (FieldInfo f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Fields already set, including every value-type field, are left alone, so the
            // builders set Player and play before calling Fill.
            if (f.GetValue(m) != null)
                continue;
            if (!f.FieldType.IsArray)
            {
                f.SetValue(m, Make(f.FieldType, f.Name));
                continue;
            }
            Array a = Array.CreateInstance(f.FieldType.GetElementType(), sizes[f.Name]);
            for (int i = 0; i < a.Length; i++)
                a.SetValue(Make(f.FieldType.GetElementType(), f.Name + i), i);
            f.SetValue(m, a);
        }
    }

    static void BuildMenu()
    {
        // The manager's Awake and Start wait for the next frame, so Fill and the setup below are
        // in place before they run.
        MainMenuManager mm = Obj("MainMenuManager").AddComponent<MainMenuManager>();
        Fill(mm);
        mm.Bars.AddComponent<Image>();
        // Twenty buttons under Missions, with only the first interactable; Show reaches them
        // through GetChild, not through the objects list.
        for (int i = 0; i < sizes["Missions"]; i++)
        {
            GameObject mission = new GameObject("Mission" + i);
            mission.transform.SetParent(mm.Missions.transform);
            mission.AddComponent<Button>().interactable = i == 0;
            mission.AddComponent<CanvasGroup>();
        }
        for (int i = 1; i < mm.Panels.Length; i++)
            mm.Panels[i].SetActive(false);
        foreach (GameObject o in new[] { mm.NextBtn, mm.BuyBtn, mm.SelectButton, mm.LoadingScreen, mm.Bars, mm.particleMainOther })
            o.SetActive(false);
        mm.SettingAudioSlider.value = 100;
        mm.SettingSensSlider.value = 5;
        manager = mm;
    }

    static void BuildLevel()
    {
        LevelManager lm = Obj("LevelManager").AddComponent<LevelManager>();
        // Player and play are set before Fill so that it keeps them; the player starts inactive.
        lm.Player = Obj("Player", false);
        lm.play = lm.Player.AddComponent<FPSPlayer>();
        lm.play.hitPoints = 100;
        // The kept ad object gets each new level's player, as the previous one is gone.
        ads.GetComponent<AplovinAd>().fpsMainPlayer = lm.Player;
        Fill(lm);
        lm.Health.maxValue = 100;
        // Level i starts at (10·i, 0, 5), so level 2 starts at (20, 0, 5), with its object hidden
        // and three enemies; Fill left m_levels as twenty nulls, since Level is not a component.
        for (int i = 0; i < lm.m_levels.Length; i++)
        {
            GameObject start = new GameObject("Start" + i);
            start.transform.position = new Vector3(10 * i, 0, 5);
            lm.m_levels[i] = new Level { Player_Postion = start.transform, Level_Object = Obj("Level" + i, false), No_of_Enemies = 3 };
            lm.Missions[i] = "Mission " + (i + 1) + ": kill the 3 enemies and complete the objective";
        }
        foreach (int i in new[] { 0, 1, 2, 4 })
            lm.LevelPanels[i].SetActive(false);
        lm.LevelPanels[3].AddComponent<AudioSource>();
        lm.LevelPanels[5].AddComponent<AudioSource>();
        foreach (GameObject o in new[] { lm.canvas1, lm.animationTest, lm.Logic, lm.RevivePanel, lm.RateUsPanel, lm.reloadBtn, lm.totalCashTextAnim, lm.gernadeAnim, lm.frageGernade })
            o.SetActive(false);
        lm.frageGernade.AddComponent<WeaponBehavior>().ammo = 3;
        // Made after the LevelManager, so its Awake, which picks Guns[SelectedGun], runs after the
        // manager's in the first frame; Fill gives it a new PlayerWeapons and five guns.
        WeaponSystemControll w = Obj("WeaponSystemControll").AddComponent<WeaponSystemControll>();
        Fill(w);
        foreach (WeaponBehavior gun in w.Guns)
        {
            gun.bulletsLeft = 30;
            gun.ammo = 60;
        }
        manager = lm;
    }

    // a frame of 1/60 s, after building the scene asked for, if any
    public static void Frame()
    {
        // A scene asked for by LoadScene is built here, before the frame, so its behaviours wake
        // in this same frame.
        if (SceneManager.requested >= 0)
            Build(SceneManager.requested);
        MonoBehaviour.RunFrame(1 / 60f);
    }

    // one typed line; all but show are followed by a frame
    public static void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        switch (w[0])
        {
            case "show":
                Show();
                return;
            case "wait":
                // Runs frames while i < seconds·60, about 60 a second: "wait 2" runs 120. No extra
                // frame follows.
                for (int i = 0; i < float.Parse(w[1]) * 60; i++)
                    Frame();
                return;
            case "key":
                // The key counts as up during the frame at the end of Run.
                Input.Release(Enum.Parse<KeyCode>(w[1]));
                break;
            case "pref":
                PlayerPrefs.SetInt(w[1], int.Parse(w[2]));
                break;
            case "ad":
                // Names are matched ignoring case, so "ad skipped" sets Skipped for the next
                // videos.
                Advertisement.result = Enum.Parse<ShowResult>(w[1], true);
                break;
            case "set":
                Set(w[1], float.Parse(w[2]));
                break;
            default:
                // Any other word is a public method of the current manager; a second word is
                // passed as an int, as in "ModeSelectionBtn 1", and any further words are ignored.
                MethodInfo m = manager?.GetType().GetMethod(w[0]);
                if (m == null)
                    throw new ArgumentException("no command " + w[0]);
                m.Invoke(manager, w.Length > 1 ? new object[] { int.Parse(w[1]) } : null);
                break;
        }
        // Lets the manager react, and builds at once a scene that the command asked for.
        Frame();
    }

    // what the player changes: a slider, the health, the rounds, the grenade
    static void Set(string what, float value)
    {
        // In the menu lm is null, so the health, round and grenade names throw there; any other
        // name must be a public Slider field of the manager, as in "set SettingAudioSlider 75".
        LevelManager lm = manager as LevelManager;
        WeaponBehavior gun = lm ? WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent : null;
        if (what == "hitPoints")
            lm.play.hitPoints = value;
        else if (what == "bulletsLeft")
            gun.bulletsLeft = (int)value;
        else if (what == "ammo")
            gun.ammo = (int)value;
        else if (what == "grenade")
            lm.frageGernade.GetComponent<WeaponBehavior>().ammo = (int)value;
        else if (what == "grenadeInHand")
            lm.frageGernade.SetActive(value != 0);
        else
            ((Slider)manager.GetType().GetField(what).GetValue(manager)).value = value;
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.active + ", timeScale " + Time.timeScale + ", volume " + AudioListener.volume);
        Console.WriteLine("active: " + string.Join(", ", objects.Where(o => o.activeSelf).Select(o => o.name)));
        Console.WriteLine("texts: " + string.Join(", ", objects.Select(o => o.GetComponent<Text>()).Where(t => t).Select(t => t.name + "=" + t.text)));
        Console.WriteLine("sliders: " + string.Join(", ", objects.Select(o => o.GetComponent<Slider>()).Where(s => s).Select(s => s.name + "=" + s.value)));
        if (manager is MainMenuManager mm)
            Console.WriteLine("missions (interactable, alpha): " + string.Join(", ", Enumerable.Range(0, sizes["Missions"]).Select(i => mm.Missions.transform.GetChild(i))
                .Select(t => t.name + " " + t.GetComponent<Button>().interactable + " " + t.GetComponent<CanvasGroup>().alpha)));
        if (manager is LevelManager lm)
        {
            Level level = lm.m_levels[LevelManager.m_CurrentSelectedLevel];
            WeaponBehavior gun = WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent;
            Console.WriteLine("level " + LevelManager.m_CurrentSelectedLevel + ": enemies left " + level.No_of_Enemies + ", objective completed " + level.Objective_Completed
                + ", player at " + lm.Player.transform.position + " with " + lm.play.hitPoints + " hitPoints, weapon " + gun.name + " " + gun.bulletsLeft + "/" + gun.ammo);
        }
        // Keys print in sorted order, since saved is a SortedDictionary.
        Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.saved.Select(p => p.Key + "=" + p.Value)));
    }
}
