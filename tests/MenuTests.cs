// The main menu's jobs and the gun shop's prices.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    public MenuTests() { Game.Fresh(); }

    [Fact]
    public void StartOwnsFirstGunRestoresSettingsAndShowsCash()
    {
        // Saved values a returning player would have; Menu builds scene 0 and runs its first
        // frame.
        PlayerPrefs.SetInt("TotalCash", 350);
        PlayerPrefs.SetFloat("Volume", 40);
        PlayerPrefs.SetFloat("Senstivity", 7);
        MainMenuManager m = Game.Menu();
        Assert.Equal(1, PlayerPrefs.GetInt("Gun0"));
        Assert.Equal(40, m.SettingAudioSlider.value);
        Assert.Equal("40", m.SettingAudioText.text);
        // Volume 40 on the 0 to 100 slider gives a listener volume of 0.4.
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(7, m.SettingSensSlider.value);
        Assert.Equal("350", m.TotalText.text);

        // Saved zeros are expected to win over the slider values 100 and 5 that BuildMenu sets.
        PlayerPrefs.SetFloat("Volume", 0);
        PlayerPrefs.SetFloat("Senstivity", 0);
        m = Game.Menu();
        Assert.Equal(0, m.SettingAudioSlider.value);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(0, m.SettingSensSlider.value);
    }

    [Fact]
    public void PanelsSwitchAndNextShowsOnModeAndMissions()
    {
        // Play opens panel 2, Weapons opens panel 1 and Settings opens panel 4; Back from settings
        // returns to 2, and Back from 2 returns to 0.
        MainMenuManager m = Game.Menu("MainPlayFun");
        Assert.Equal("2", Game.Shown(m.Panels));
        Assert.True(m.NextBtn.activeSelf && m.particleMainOther.activeSelf && !m.particleMainMenu.activeSelf);
        Game.Play("WeaponBtnFun");
        Assert.Equal("1", Game.Shown(m.Panels));
        Assert.False(m.NextBtn.activeSelf);
        Assert.True(m.Bars.GetComponent<Image>().enabled);
        Game.Play("SettingBtnFun");
        Assert.Equal("4", Game.Shown(m.Panels));
        Game.Play("BackBtnFun");
        Assert.Equal("2", Game.Shown(m.Panels));
        Assert.True(m.NextBtn.activeSelf);
        Game.Play("BackBtnFun");
        Assert.Equal("0", Game.Shown(m.Panels));
        Assert.True(m.particleMainMenu.activeSelf && !m.NextBtn.activeSelf && !m.Bars.GetComponent<Image>().enabled);
    }

    [Fact]
    public void ModeThenNextOpensMissionsOrSurvival()
    {
        // With LevelUnlocked at 2, missions 0 to 2 are expected open at full alpha, and 3 to 19
        // locked at 0.5.
        PlayerPrefs.SetInt("LevelUnlocked", 2);
        // Next with no mode chosen is expected to stay on panel 2.
        MainMenuManager m = Game.Menu("MainPlayFun", "NextButtonFun");
        Assert.Equal("2", Game.Shown(m.Panels));
        Game.Play("ModeSelectionBtn 1", "NextButtonFun");
        Assert.Equal("3", Game.Shown(m.Panels));
        Transform missions = m.Missions.transform;
        Assert.All(Enumerable.Range(0, 3), i => Assert.True(missions.GetChild(i).GetComponent<Button>().interactable));
        Assert.Equal(1, missions.GetChild(2).GetComponent<CanvasGroup>().alpha);
        Assert.False(missions.GetChild(3).GetComponent<Button>().interactable);
        Assert.All(Enumerable.Range(3, 17), i => Assert.Equal(0.5f, missions.GetChild(i).GetComponent<CanvasGroup>().alpha));
        // Mode 2 loads scene 2, which Host builds empty with no manager, so the LoadingScreen
        // checked here is the old menu's.
        Game.Play("BackBtnFun", "ModeSelectionBtn 2", "NextButtonFun");
        Assert.True(m.LoadingScreen.activeSelf);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MissionThenNextSavesItAndLoadsTheLevelScene()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 2);
        // The second Next, with no mission picked, is expected to keep the menu scene.
        MainMenuManager m = Game.Menu("MainPlayFun", "ModeSelectionBtn 1", "NextButtonFun", "NextButtonFun");
        Assert.Same(m, Host.manager);
        Game.Play("MissionSpecificButtonCode 2", "NextButtonFun");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.True(m.LoadingScreen.activeSelf);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(((LevelManager)Host.manager).m_levels[2].Level_Object.activeSelf);
    }

    [Fact]
    public void GunShopBuysWithEnoughCashAndSelects()
    {
        // With 700 cash, gun 3 at 800 is out of reach, so cash and Gun3 stay as they are; gun 2
        // then costs 600, leaving 100, and is owned, selected and followed by a return to panel 2.
        PlayerPrefs.SetInt("TotalCash", 700);
        MainMenuManager m = Game.Menu("MainPlayFun", "WeaponBtnFun", "ShowClickedGun 3");
        Assert.Equal("800", m.GunPrice.text);
        Assert.True(m.BuyBtn.activeSelf && !m.SelectButton.activeSelf);
        Game.Play("BuyGunButton");
        Assert.Equal(700, Game.Cash);
        Assert.Equal(0, PlayerPrefs.GetInt("Gun3"));
        Game.Play("ShowClickedGun 2", "BuyGunButton");
        Assert.Equal(100, Game.Cash);
        Assert.Equal(1, PlayerPrefs.GetInt("Gun2"));
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedGun"));
        Assert.Equal("2", Game.Shown(m.Panels));
        // An owned gun is expected to offer Select instead of Buy.
        Game.Play("WeaponBtnFun", "ShowClickedGun 2");
        Assert.True(m.SelectButton.activeSelf && !m.BuyBtn.activeSelf);
        Game.Play("ShowClickedGun 0", "SelectGunButton");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedGun"));
    }

    [Fact]
    public void EveryGunCostsThePriceItShows()
    {
        MainMenuManager m = Game.Menu("WeaponBtnFun");
        // Cash set to exactly the shown price is expected to buy each gun and leave none.
        foreach (int gun in new[] { 1, 2, 3, 4 })
        {
            Game.Play("ShowClickedGun " + gun);
            PlayerPrefs.SetInt("TotalCash", int.Parse(m.GunPrice.text));
            Game.Play("BuyGunButton");
            Assert.Equal(0, Game.Cash);
            Assert.Equal(1, PlayerPrefs.GetInt("Gun" + gun));
        }
    }

    [Fact]
    public void SettingsSlidersShowApplyAndSave()
    {
        // set writes the slider field by name, and the two listener methods then apply and save
        // it: 75 gives a volume of 0.75.
        MainMenuManager m = Game.Menu("SettingBtnFun", "set SettingAudioSlider 75", "AudioListenerValue", "set SettingSensSlider 3", "SensListenerValue");
        Assert.Equal("75", m.SettingAudioText.text);
        Assert.Equal(0.75f, AudioListener.volume);
        Assert.Equal(75, PlayerPrefs.GetFloat("Volume"));
        Assert.Equal("3", m.SettingSensText.text);
        Assert.Equal(3, PlayerPrefs.GetFloat("Senstivity"));
    }

    [Fact]
    public void OnlyAFinishedVideoPays()
    {
        // Fresh leaves the next video Finished, which is expected to pay 100; skipped and failed
        // videos add nothing.
        Game.Menu("ShowRewardedVideo");
        Assert.Equal(100, Game.Cash);
        Game.Play("ad skipped", "ShowRewardedVideo", "ad failed", "ShowRewardedVideo");
        Assert.Equal(100, Game.Cash);
    }

    [Fact]
    public void RateUsAndCrossPromotionsOpenStorePages()
    {
        // OpenURL only prints, so the console is captured to count the store pages; it is restored
        // in finally so that a failing call cannot leave it redirected.
        StringWriter output = new StringWriter();
        TextWriter console = System.Console.Out;
        System.Console.SetOut(output);
        try { Game.Menu("RateUsFun", "CrossPromo_Infinity", "CrossPromo_ArmyAnti"); }
        finally { System.Console.SetOut(console); }
        string[] opened = output.ToString().Split('\n').Where(l => l.StartsWith("OpenURL https://play.google.com/store/apps/details?id=")).ToArray();
        Assert.Equal(3, opened.Length);
        // The first page is expected to be this game's own, by Application.identifier.
        Assert.EndsWith("id=" + Application.identifier, opened[0].Trim());
    }
}
