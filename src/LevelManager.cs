using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


/// <summary>
/// Runs one level: the HUD, the game timer, the pause, death, fail and complete panels, and the
/// unlock and cash writes to PlayerPrefs.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public GameObject animationTest;
    public GameObject mainCamera1;
    public GameObject canvas1;
    public GameObject frageGernade;
    public GameObject reloadBtn;
    public GameObject totalCashTextAnim;
    public GameObject gernadeAnim;
    public Text totalBulletText;
    public Text totalCashText;
    public Text gernadeText;

    public static int m_CurrentSelectedLevel = 0; //this is the current level what we are going to set

    public Level[] m_levels; //Array that contain all necessary varibale for levels

    /// <summary>
    /// The indices are fixed by callers: 0 pause, 1 failed, 2 completed, 3 gameplay. 4, 5 and 6 are
    /// overlays that callers set on their own.
    /// </summary>
    public GameObject[] LevelPanels; //array that contain all possible panels in game level scene c:
    public static int m_CurrentPanel;

    public GameObject Player;//for regenration of player health

    private bool Paused;

    public int Timer;
    public Text TimerText;

    public Text TotalCash;
    public Text TotalTime;
    public Text Killed;
    public Text Killed2;
    int enemykilled;

    public GameObject Logic;

    public Slider Health;

    public FPSPlayer play;

    public GameObject MissionStatement;
    public GameObject RateUsPanel;
    public Text MissionText;
    public string[] Missions;

    public static int counting;
    bool changed;
    bool changed2;

    public GameObject RevivePanel;
    bool once;

    public bool banner2Loaded;

    public static LevelManager m_instance;


    // Use this for initialization
    void Start()
    {
        //on every start time scale is 1, also after a reload from pause or death
        Time.timeScale = 1;

        if (AdsManager.instance)
        {
            AdsManager.instance.specificpos = true;
        }
        //setting the framerate of game to 60 fps
        Application.targetFrameRate = 60;

        //if there doesnt exist any instance then create new instance of level manager class
        if (m_instance == null)
            m_instance = this;

        // This index is used for both m_levels and Missions, so "SelectedLevel" must be below both
        // array lengths.
        m_CurrentSelectedLevel = PlayerPrefs.GetInt("SelectedLevel");

        //load the specific mode using levle index
        LoadSpecificLevel(PlayerPrefs.GetInt("SelectedLevel"));
        // Level 0 shows animationTest instead of canvas1.
        if(m_CurrentSelectedLevel > 0)
        {
            canvas1.SetActive(true);
        }
        else if(animationTest != null)
        {
            animationTest.SetActive(true);
        }
        //same for mission text
        MissionText.text = Missions[m_CurrentSelectedLevel];

        //InvokeRepeating shuru karo aik second baad, hr ik second main invoke hoga
        InvokeRepeating("TimerTick", 1, 1);

        // Play starts at 2 s and the mission statement closes at 4 s. Both use Invoke, which runs
        // on scaled time, so a pause delays them.
        Invoke("wait", 2f);
        Invoke("wait2", 4f);//close the mission statement
    }


    void wait()
    {
        Logic.SetActive(true);//enable the game logic to play
    }

    void wait2()
    {
        MissionStatement.SetActive(false);//disable the mission statement
    }



    //timer increased by one and show this on timerText
    void TimerTick()
    {
        // This counts game seconds only. InvokeRepeating is scaled, so it halts while timeScale is
        // 0 (paused or dead).
        Timer++;
        TimerText.text = Timer.ToString();
        TotalTime.text = Timer.ToString();
    }



    // Update is called once per frame
    void Update()
    {
        // The slider range must match the scale of hitPoints, because the raw value is copied
        // every frame.
        Health.value = play.hitPoints;

        // Ammo text and the reload button only update while the grenade is not the active weapon.
        if (!frageGernade.activeSelf)
        {
            totalBulletText.text = WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.bulletsLeft + "/" + WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo;

            // The reload button shows only when both the magazine and the reserve are empty.
            if (WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo == 0 && WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.bulletsLeft==0)
            {
                reloadBtn.SetActive(true);
            }
            else
            {
                reloadBtn.SetActive(false);
            }

        }

       

        if (frageGernade.GetComponent<WeaponBehavior>().ammo > 0)
        {
            gernadeText.text = frageGernade.GetComponent<WeaponBehavior>().ammo.ToString();
            gernadeAnim.SetActive(false);
        }
        else
        {
            gernadeText.text = "BUY";
            gernadeAnim.SetActive(true);
        }

        // Cash is read every frame so a reload purchase shows at once.
        totalCashText.text = PlayerPrefs.GetInt("TotalCash").ToString();

        //if user pressed escape key then pause or resume the game, but not from the revive, failed
        //or completed panel
        if (Input.GetKeyUp(KeyCode.Escape) && !RevivePanel.activeSelf && !LevelPanels[1].activeSelf && !LevelPanels[2].activeSelf)
        {
            PausedBtnFun();
        }


        //if objective of level is completed and also all the enemies are destroyed then level completed
        if (m_levels[m_CurrentSelectedLevel].Objective_Completed && m_levels[m_CurrentSelectedLevel].No_of_Enemies==0 && !once)
        {
            // once makes sure LevelCompletedFun is scheduled a single time, even though this
            // condition stays true on every later frame.
            once = true;
            Invoke("LevelCompletedFun", 3);
        }


        Killed.text = enemykilled.ToString();
        Killed2.text = enemykilled.ToString();
    }

    void SoundPlay()
    {
        LevelPanels[5].GetComponent<AudioSource>().Play();
    }

    void SoundPlay2()
    {
        LevelPanels[3].GetComponent<AudioSource>().Play();
    }


    public void RateUsLater()
    {
        if (AdsManager.instance)
        {
            AdsManager.instance.RequestBanner2();
        }
    }


    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    public void LoadSpecificLevel(int level)
    {
        
        // This reads m_CurrentSelectedLevel, so that value must be set before the call, as Start
        // does.
        Player.transform.position = m_levels[m_CurrentSelectedLevel].Player_Postion.position;
        Player.SetActive(true);

        m_levels[m_CurrentSelectedLevel].Level_Object.SetActive(true);//set specific level object true to play
    }

    //change the panel accoriding to the situation comming 
    public void ChangeToSpecificPanel(int Number)
    {
        m_CurrentPanel = Number;
        for (int i = 0; i < LevelPanels.Length; i++)
        {
            if (i == Number)
            {
                LevelPanels[i].SetActive(true);
            }
            else
            {
                LevelPanels[i].SetActive(false);
            }
        }
    }



    //whenever user press pause button
    public void PausedBtnFun()
    {
        // Escape and the pause button share this toggle, so a second press resumes.
        Paused = !Paused;
        if (Paused)
        {
            Time.timeScale = 0;
            ChangeToSpecificPanel(0);//pause panel opened

            // ChangeToSpecificPanel turns off every other entry, including 4 to 6, so the overlays
            // must be set after it.
            LevelPanels[4].SetActive(true);
            LevelPanels[5].SetActive(false);
            LevelPanels[6].SetActive(false);

            if (Advertisement.IsReady())
            {
                // Show with default ShowOptions:
                Advertisement.Show();
            }

            if (AdsManager.instance)
            {
                // The first pause in a scene requests the banner and later pauses only show it.
                // The flag lives on this instance and resets when the scene reloads.
                if(banner2Loaded)
                AdsManager.instance.ShowBanner2();
                else
                {
                    AdsManager.instance.RequestBanner2();
                    banner2Loaded = true;
                }
                
            }


        }
        else
        {
            Time.timeScale = 1;
            ChangeToSpecificPanel(3);//Gameplay panel

            LevelPanels[4].SetActive(false);
            LevelPanels[5].SetActive(true);
            LevelPanels[6].SetActive(true);

            if (AdsManager.instance)
                AdsManager.instance.destroy_banner2();
        }
    }

    public void showInt()
    {
        if (AdsManager.instance)
            AdsManager.instance.ShowInterstitial();
    }

    //whenever level completed this function called
    public void LevelCompletedFun()
    {

        // The timer stops so that TotalTime keeps the final count.
        CancelInvoke("TimerTick");//stopping the timer
        
        ChangeToSpecificPanel(2);//level Completed Panel show will open

        LevelPanels[4].SetActive(true);
        LevelPanels[5].SetActive(false);
        LevelPanels[6].SetActive(true);

        //if the level unloacked player pref is lesser then and equal to selected level then increment level unlocked 
        if (PlayerPrefs.GetInt("LevelUnlocked") <= PlayerPrefs.GetInt("SelectedLevel"))
        {
            // LevelUnlocked only rises. For example, finishing level 3 with 2 unlocked sets it to
            // 4, while 5 unlocked stays 5.
            PlayerPrefs.SetInt("LevelUnlocked", PlayerPrefs.GetInt("SelectedLevel") + 1);
        }
        // Every completion pays 200, replays included.
        PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 200);

        TotalCash.text = PlayerPrefs.GetInt("TotalCash").ToString();

        RateUsPanel.SetActive(true);
        Invoke("showInt", 0.5f);
        if (AdsManager.instance)
        {
            if (banner2Loaded)
                AdsManager.instance.ShowBanner2();
            else
            {
                AdsManager.instance.RequestBanner2();
                banner2Loaded = true;
            }
        }

    }


    //whenevr level failed for player then this will called
    public void LevelFailedFun()
    {
        // This is the path taken when revive is declined. It restores fpsMainPlayer, which
        // PlayerDiedFun hid.
        RevivePanel.SetActive(false);
        if (AplovinAd.instance)
            AplovinAd.instance.fpsMainPlayer.SetActive(true);
        // counting is static, so it survives scene reloads. On every third failure the rate-us
        // panel replaces the banner and the count goes back to 0.
        counting++;
        CancelInvoke("TimerTick");//Stopping the timer
        ChangeToSpecificPanel(1);//level failed panel show will open

        LevelPanels[4].SetActive(true);
        LevelPanels[5].SetActive(false);
        LevelPanels[6].SetActive(false);
        
        if (counting == 3)
        {
            counting = 0;
            RateUsPanel.SetActive(true);
        }
        else
        {
            if (AdsManager.instance)
            {
                if (banner2Loaded)
                    AdsManager.instance.ShowBanner2();
                else
                {
                    AdsManager.instance.RequestBanner2();
                    banner2Loaded = true;
                }
            }
        }

        if (AdsManager.instance)
            AdsManager.instance.ShowInterstitial();
    }

    public void PlayerDiedFun()
    {
        // The game freezes while the revive panel is up, and this also halts the timer.
        Time.timeScale = 0;
        RevivePanel.SetActive(true);
        if (AplovinAd.instance)
            AplovinAd.instance.fpsMainPlayer.SetActive(false);

        LevelPanels[6].SetActive(false);
    }
    

    //whoever calls this function level objective is completed
    public void LevelObjectiveisCompleted()
    {
        m_levels[m_CurrentSelectedLevel].Objective_Completed = true;
    }

    //whoever calls this function means enemy is killed so decrement value by 1
    public void EnemyKilled()
    {
        // Completion needs this to reach exactly 0, so each enemy must report once.
        m_levels[m_CurrentSelectedLevel].No_of_Enemies--;
        enemykilled++;
    }

    public void NextBtnFun()
    {
        // The same scene reloads, and Start then reads the incremented "SelectedLevel". After the
        // last level there is no next one, so Next goes to the main menu.
        if (PlayerPrefs.GetInt("SelectedLevel") + 1 >= m_levels.Length)
        {
            HomeBtnFun();
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", PlayerPrefs.GetInt("SelectedLevel") + 1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        if (AdsManager.instance)
            AdsManager.instance.destroy_banner2();

    }

    public void ReloadBtnFun()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        if (AdsManager.instance)
            AdsManager.instance.destroy_banner2();
    }

    //moves to MainMenu scene
    public void HomeBtnFun()
    {
        // Build index 0 is the main menu scene.
        SceneManager.LoadScene(0);
        if (AdsManager.instance)
            AdsManager.instance.destroy_banner2();
    }

    public void FreeCoinsAdBtnFun()
    {
        ShowRewardedVideo(HandleFreeCoinsResult);
    }

    public void ReviveAdBtnFun()
    {
        ShowRewardedVideo(HandleReviveResult);
    }

    /// <summary>
    /// Uses the Unity Ads placement "rewardedVideo", as the menu does. Only ShowResult.Finished rewards.
    /// </summary>
    void ShowRewardedVideo(System.Action<ShowResult> handler)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = handler;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleFreeCoinsResult(ShowResult result)
    {
        // Each finished video adds 100 cash, as in the menu.
        if (result == ShowResult.Finished)
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 100);
    }

    private void HandleReviveResult(ShowResult result)
    {
        // A finished video undoes PlayerDiedFun and gives full health, so play goes on. Otherwise the revive
        // panel stays and declining still fails the level.
        if (result == ShowResult.Finished)
        {
            RevivePanel.SetActive(false);
            if (AplovinAd.instance)
                AplovinAd.instance.fpsMainPlayer.SetActive(true);
            LevelPanels[6].SetActive(true);
            Time.timeScale = 1;
            play.hitPoints = Health.maxValue;
        }
    }

    public void reloadThroughCashFun()
    {
        int totalcash = PlayerPrefs.GetInt("TotalCash");

        // 100 cash buys 60 reserve rounds, so 150 leaves 50. With less than 100, nothing happens.
        if (totalcash >= 100)
        {
            totalcash -= 100;
            PlayerPrefs.SetInt("TotalCash", totalcash);
            totalCashTextAnim.SetActive(true);

            WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo = WeaponSystemControll.instance.WeaponScript.CurrentWeaponBehaviorComponent.ammo + 60;
        }
    }
}
