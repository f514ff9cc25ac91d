// The level's jobs, a reload from pause, the unlock that only rises, and the third failure.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    public LevelTests() { Game.Fresh(); }

    [Fact]
    public void StartLoadsTheSelectedLevelWithTheChosenGun()
    {
        // Saved before the scene is built, so WeaponSystemControll's Awake puts Guns[3] in hand.
        PlayerPrefs.SetInt("SelectedGun", 3);
        LevelManager l = Game.Level(2);
        Assert.True(l.m_levels[2].Level_Object.activeSelf && !l.m_levels[1].Level_Object.activeSelf);
        Assert.True(l.Player.activeSelf);
        Assert.Equal(l.m_levels[2].Player_Postion.position, l.Player.transform.position);
        Assert.Equal(l.Missions[2], l.MissionText.text);
        Assert.True(l.canvas1.activeSelf && !l.animationTest.activeSelf);
        Assert.Same(WeaponSystemControll.instance.Guns[3], Game.Gun);
        // The test expects Logic to come on between 1.9 and 2.1 seconds in, and MissionStatement
        // to be gone two seconds after that.
        Game.Play("wait 1.9");
        Assert.False(l.Logic.activeSelf);
        Game.Play("wait 0.2");
        Assert.True(l.Logic.activeSelf && l.MissionStatement.activeSelf);
        Game.Play("wait 2");
        Assert.False(l.MissionStatement.activeSelf);

        // Level builds again without Fresh, so SelectedGun is still 3; level 0 is expected to show
        // animationTest in place of canvas1.
        l = Game.Level(0);
        Assert.True(l.animationTest.activeSelf && !l.canvas1.activeSelf);
        Assert.Same(WeaponSystemControll.instance.Guns[3], Game.Gun);
    }

    [Fact]
    public void HudShowsTimeHealthAmmoGrenadesCashAndKills()
    {
        // Each line is followed by a frame, so the HUD has refreshed before the asserts: three
        // seconds on the timer, 40 health, no rounds, no grenades, 90 cash and one kill.
        LevelManager l = Game.Level(0, "wait 3", "set hitPoints 40", "set bulletsLeft 0", "set ammo 0", "set grenade 0", "pref TotalCash 90", "EnemyKilled");
        Assert.Equal("3", l.TimerText.text);
        Assert.Equal(40, l.Health.value);
        Assert.Equal("0/0", l.totalBulletText.text);
        Assert.True(l.reloadBtn.activeSelf);
        Assert.Equal("BUY", l.gernadeText.text);
        Assert.True(l.gernadeAnim.activeSelf);
        Assert.Equal("90", l.totalCashText.text);
        Assert.Equal("1", l.Killed.text);
        Game.Play("set ammo 5", "set grenade 2");
        Assert.Equal("0/5", l.totalBulletText.text);
        Assert.False(l.reloadBtn.activeSelf);
        Assert.Equal("2", l.gernadeText.text);
        Assert.False(l.gernadeAnim.activeSelf);
        // With a grenade in hand, the rounds text is expected to keep its old 0/5.
        Game.Play("set grenadeInHand 1", "set ammo 9");
        Assert.Equal("0/5", l.totalBulletText.text);
    }

    [Fact]
    public void PauseStopsTimeAndResumeStartsIt()
    {
        // Pausing is expected to set timeScale to 0; RunFrame then adds no game time, and Timer is
        // expected to stay at 0 through two seconds of frames.
        LevelManager l = Game.Level(0, "PausedBtnFun");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("0,4", Game.Shown(l.LevelPanels));
        Assert.True(l.banner2Loaded);
        Game.Play("wait 2");
        Assert.Equal(0, l.Timer);
        // Run releases Escape and then runs the frame in which GetKeyUp sees it, so that frame's
        // Update calls can resume play.
        Game.Play("key Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("3,5,6", Game.Shown(l.LevelPanels));
        Game.Play("wait 1.1", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, l.Timer);
    }

    [Fact]
    public void CompletingUnlocksTheNextLevelAndPays()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 2);
        PlayerPrefs.SetInt("TotalCash", 50);
        // Two of the three enemies plus the objective leave the level running; the third kill
        // completes it about three seconds later, raising LevelUnlocked from 2 to 3 and cash from
        // 50 to 250.
        LevelManager l = Game.Level(2, "EnemyKilled", "EnemyKilled", "LevelObjectiveisCompleted", "wait 4");
        Assert.Equal("3,5,6", Game.Shown(l.LevelPanels));
        Game.Play("EnemyKilled", "wait 2.9");
        Assert.Equal("3,5,6", Game.Shown(l.LevelPanels));
        Game.Play("wait 0.2");
        Assert.Equal("2,4,6", Game.Shown(l.LevelPanels));
        Assert.Equal(3, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.Equal(250, Game.Cash);
        Assert.Equal("250", l.TotalCash.text);
        Assert.True(l.RateUsPanel.activeSelf);
        // Timer is expected to stop once the level is complete.
        int timer = l.Timer;
        Game.Play("wait 2");
        Assert.Equal(timer, l.Timer);
    }

    [Fact]
    public void ReplayingAnEarlierLevelKeepsTheUnlockAndPays()
    {
        PlayerPrefs.SetInt("LevelUnlocked", 5);
        // Level 2 under an unlock of 5 leaves the unlock at 5 and still pays 200 from zero cash.
        Game.Level(2, "EnemyKilled", "EnemyKilled", "EnemyKilled", "LevelObjectiveisCompleted", "wait 3.1");
        Assert.Equal(5, PlayerPrefs.GetInt("LevelUnlocked"));
        Assert.Equal(200, Game.Cash);
    }

    [Fact]
    public void DeathShowsReviveAndDecliningFails()
    {
        // While the revive panel is up, Escape is expected to change nothing: time stays stopped
        // and the player stays hidden.
        LevelManager l = Game.Level(0, "PlayerDiedFun", "key Escape", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(l.RevivePanel.activeSelf);
        Assert.False(l.Player.activeSelf || l.LevelPanels[6].activeSelf);
        // Declining shows panels 1 and 4; RateUs is not expected on a first failure.
        Game.Play("LevelFailedFun", "key Escape", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.False(l.RevivePanel.activeSelf);
        Assert.True(l.Player.activeSelf);
        Assert.Equal("1,4", Game.Shown(l.LevelPanels));
        Assert.False(l.RateUsPanel.activeSelf);
    }

    [Fact]
    public void EveryThirdFailureShowsRateUs()
    {
        // Failures are counted in LevelManager.counting, which Fresh zeroes; the second failure
        // does not show RateUs, the third does and the fourth does not.
        Game.Level(0, "PlayerDiedFun", "LevelFailedFun", "ReloadBtnFun", "PlayerDiedFun", "LevelFailedFun");
        Assert.False(((LevelManager)Host.manager).RateUsPanel.activeSelf);
        Game.Play("ReloadBtnFun", "PlayerDiedFun", "LevelFailedFun");
        Assert.True(((LevelManager)Host.manager).RateUsPanel.activeSelf);
        Game.Play("ReloadBtnFun", "PlayerDiedFun", "LevelFailedFun");
        Assert.False(((LevelManager)Host.manager).RateUsPanel.activeSelf);
    }

    [Fact]
    public void FinishedVideosReviveAndPayAndOthersDoNot()
    {
        // With hitPoints at 0 and a skipped video, neither the revive nor the coins happen; the
        // finished videos then revive and pay 100, and after 1.1 s the timer reads 1 and health
        // 100.
        LevelManager l = Game.Level(0, "set hitPoints 0", "PlayerDiedFun", "ad skipped", "ReviveAdBtnFun", "FreeCoinsAdBtnFun");
        Assert.True(l.RevivePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Game.Cash);
        Game.Play("ad finished", "ReviveAdBtnFun", "FreeCoinsAdBtnFun", "wait 1.1");
        Assert.False(l.RevivePanel.activeSelf);
        Assert.True(l.Player.activeSelf && l.LevelPanels[6].activeSelf);
        Assert.Equal(1, l.Timer);
        Assert.Equal(100, l.Health.value);
        Assert.Equal(100, Game.Cash);
    }

    [Fact]
    public void ALevelReloadedFromPauseRuns()
    {
        // Build leaves Time.timeScale at the 0 the pause set, so three seconds count on Timer only
        // if the reloaded level restores time itself.
        Game.Level(0, "PausedBtnFun", "ReloadBtnFun", "wait 3");
        LevelManager l = (LevelManager)Host.manager;
        Assert.Equal(3, l.Timer);
        Assert.True(l.Logic.activeSelf);
    }

    [Fact]
    public void ReloadBuysSixtyRoundsForHundredCash()
    {
        // With 150 cash, 60 rounds cost 100: cash drops to 50 and ammo rises from 60 to 120; the
        // second try, with 50 cash, changes neither.
        PlayerPrefs.SetInt("TotalCash", 150);
        LevelManager l = Game.Level(0, "reloadThroughCashFun");
        Assert.Equal(50, Game.Cash);
        Assert.Equal(120, Game.Gun.ammo);
        Assert.True(l.totalCashTextAnim.activeSelf);
        Game.Play("reloadThroughCashFun");
        Assert.Equal(50, Game.Cash);
        Assert.Equal(120, Game.Gun.ammo);
    }

    [Fact]
    public void NextReloadAndHomeLoadTheirScenes()
    {
        // Next from level 2 saves SelectedLevel 3, and the Frame in Run builds the new level at
        // once; from level 19, the last of 20, Next goes to the menu.
        LevelManager l = Game.Level(2);
        Game.Play("NextBtnFun");
        LevelManager next = (LevelManager)Host.manager;
        Assert.NotSame(l, next);
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedLevel"));
        Assert.True(next.m_levels[3].Level_Object.activeSelf);
        Game.Play("ReloadBtnFun");
        Assert.NotSame(next, Host.manager);
        Assert.True(((LevelManager)Host.manager).m_levels[3].Level_Object.activeSelf);
        Game.Play("HomeBtnFun");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.IsType<MainMenuManager>(Host.manager);
        Game.Level(19);
        Game.Play("NextBtnFun");
        Assert.IsType<MainMenuManager>(Host.manager);
    }
}
