// Test helpers: a fresh start of the stand-ins, the example's scenes, and lines typed as the example takes them.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    // what a new run of the program starts with
    public static void Fresh()
    {
        PlayerPrefs.saved.Clear();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        Advertisement.result = ShowResult.Finished;
        LevelManager.counting = 0;
    }

    public static MainMenuManager Menu(params string[] lines)
    {
        Host.Boot();
        Host.Frame();
        Play(lines);
        return (MainMenuManager)Host.manager;
    }

    public static LevelManager Level(int level, params string[] lines)
    {
        PlayerPrefs.SetInt("SelectedLevel", level);
        Host.Boot();
        Host.Build(1);
        Host.Frame();
        Play(lines);
        return (LevelManager)Host.manager;
    }

    public static void Play(params string[] lines)
    {
        foreach (string line in lines)
            Host.Run(line);
    }

    // the indices of the shown panels, as "0,4"
    public static string Shown(GameObject[] panels)
    {
        return string.Join(",", Enumerable.Range(0, panels.Length).Where(i => panels[i].activeSelf));
    }

    public static int Cash { get { return PlayerPrefs.GetInt("TotalCash"); } }

    public static WeaponBehavior Gun { get { return WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent; } }
}
