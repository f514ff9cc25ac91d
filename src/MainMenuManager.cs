using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
/// <summary>
/// Main menu: panel switching, mode and mission choice, gun purchase with cash, settings saved to
/// PlayerPrefs, and a rewarded ad that pays cash.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
    public GameObject[] Panels;
    public GameObject Bars;
    public int m_currentPanel;
    public GameObject NextBtn;
    
    public GameObject[] GunsStatus;

    public GameObject BuyBtn;
    public GameObject SelectButton;
    public Text TotalText;
    public Text GunPrice;


    public Text SettingSensText;
    public Text SettingAudioText;
    public Slider SettingSensSlider;
    public Slider SettingAudioSlider;

    public GameObject LoadingScreen;

    public GameObject Missions;

   
    public int MissionSelect= -1;
    public int GunChoosed = -1;
    public int ModeChoosed;

    bool bannermade;

    public GameObject particleMainMenu;
    public GameObject particleMainOther;

    // Use this for initialization
    void Start()
    {
        //on every start time scale is 1
        Time.timeScale = 1;


        if (AdsManager.instance)
            AdsManager.instance.specificpos = false;

        if (AdsManager.instance)
        {
            AdsManager.instance.RequestBanner();
        }


        if (AdsManager.instance)
        {
            if (bannermade)
            {
                AdsManager.instance.destroy_banner2();
                bannermade = false;
            }
            bannermade = true;
        }
        //for make 1st gun as a default unlocked
        PlayerPrefs.SetInt("Gun0", 1);

        //setting PlayerPref check and according to that provide value with respective slider
        if (PlayerPrefs.HasKey("Volume"))
        {
            // Any saved volume is restored, 0 (mute) included. Unsaved, the slider keeps its scene
            // value.
            SettingAudioSlider.value = PlayerPrefs.GetFloat("Volume");
            AudioListenerValue();
        }

        //setting PlayerPref check and according to that provide value with respective slider
        if (PlayerPrefs.HasKey("Senstivity"))
        {
            // Same rule for sensitivity: a saved 0 is restored too.
            SettingSensSlider.value = PlayerPrefs.GetFloat("Senstivity");
            SensListenerValue();
        }

        // The selections reset so Next does nothing until a mission or gun is picked in this
        // scene.
        MissionSelect = -1;
        GunChoosed = -1;
    }
   
    void AdsAfterTime()
    {
    }

    // Update is called once per frame
    void Update()
    {
       
            TotalText.text = PlayerPrefs.GetInt("TotalCash").ToString();
    }


    public void MainPlayFun()
    {
        particleMainMenu.SetActive(false);
        particleMainOther.SetActive(true);
        Bars.SetActive(true);
        ChangeToSpecific(2);
    }












    //change the panel to specific panel when button clickes
    public void ChangeToSpecific(int index)
    {
        // Panels by caller: 0 home, 1 guns, 2 mode, 3 missions, 4 settings. Buy and Select are
        // hidden on every switch.
        m_currentPanel = index;
        BuyBtn.SetActive(false);
        SelectButton.SetActive(false);

        for (int i = 0; i < Panels.Length; i++)
        {
            if (i == index)
            {
                Panels[i].SetActive(true);
            }
            else
            {
                Panels[i].SetActive(false);
            }

            // This does not depend on i. The Next button shows only on the mode and mission
            // panels.
            if (index == 2|| index == 3)
            {
                NextBtn.SetActive(true);
            }
            else
            {
                NextBtn.SetActive(false);
            }
        }


        // The mode resets on every switch, so it must be picked again after coming back to the
        // mode panel.
        ModeChoosed = 0;
    }


    //open mode panel when button clickes
    public void ModeBtnFun()
    {
        ChangeToSpecific(2);
    }

    //open gun panel when button clickes
    public void WeaponBtnFun()
    {
        ChangeToSpecific(1);
        ShowClickedGun(0);
        Bars.GetComponent<Image>().enabled = true;
    }

    //open setting panel when button clickes
    public void SettingBtnFun()
    {
        ChangeToSpecific(4);
    }

    //open mission panel when button clickes
    public void MissionBtnFun()
    {
        ChangeToSpecific(3);


        // Children 1 to 19 are checked, so Missions needs at least 20 children. Child i opens when
        // i <= LevelUnlocked. Locked ones are only dimmed, so their interactable state comes from
        // the scene.
        for (int i = 1; i < 20; i++)
        {
            if (i <= PlayerPrefs.GetInt("LevelUnlocked"))
            {
                Missions.transform.GetChild(i).GetComponent<Button>().interactable = true;
            }
            else
            {
                Missions.transform.GetChild(i).GetComponent<CanvasGroup>().alpha = 0.5f;
            }
        }
    }

    

    //goes to back in game panel when user clated back button
    public void BackBtnFun()
    {
        // From guns, missions or settings, back goes to the mode panel. From mode or home, it goes
        // to the home panel.
        if (m_currentPanel != 2 && m_currentPanel != 0)
        {
            ModeBtnFun();
        }
        else
        {
            ChangeToSpecific(0);
            particleMainMenu.SetActive(true);
            particleMainOther.SetActive(false);
            Bars.GetComponent<Image>().enabled = false;
        }

        if (AdsManager.instance)
        {
            if (bannermade)
            {
                bannermade = false;
            }
        }

    }


    public void RateUsFun()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }

    //show gun on which user clicked using index value and now that is our current clicked gun
    public void ShowClickedGun(int val)
    {
        GunChoosed = val;
        for (int i = 0; i < GunsStatus.Length; i++)
        {
            if (i == val)
            {
                GunsStatus[i].SetActive(true);
            }
            else
            {
                GunsStatus[i].SetActive(false);
            }
        }

        //if the gun is already purchased from cash system
        if (PlayerPrefs.GetInt("Gun" + val.ToString()) == 1)
        {
            SelectButton.SetActive(true);
            BuyBtn.SetActive(false);
        }
        else
        {
            //if the gun is not purchased show the buy button with proper price
            BuyBtn.SetActive(true);
            SelectButton.SetActive(false);
            // These prices must match BuyGunButton. Gun 0 never shows Buy because Start marks it
            // owned.
            if (GunChoosed == 1)
            {
                GunPrice.text = "400";
            }
            if (GunChoosed == 2)
            {
                GunPrice.text = "600";
            }
            if (GunChoosed == 3)
            {
                GunPrice.text = "800";
            }
            if (GunChoosed == 4)
            {
                GunPrice.text = "1400";
            }
        }
    }





    //setting the value of text with audio listener and slider value and also set the PlayerPref to save data of slider 
    //so when user comeback next time its still warks and no need to ajust the value   
    public void AudioListenerValue()
    {
        SettingAudioText.text = SettingAudioSlider.value.ToString();
        // The slider value is divided by 100, so 75 gives a volume of 0.75.
        AudioListener.volume = SettingAudioSlider.value / 100.0f;
        PlayerPrefs.SetFloat("Volume", SettingAudioSlider.value);
    }

    //setting the Sens text with slider and also sets the PlayerPref to save data of slider 
    //so when user comeback next time its still warks and no need to ajust the value  
    public void SensListenerValue()
    {
        SettingSensText.text = SettingSensSlider.value.ToString();
        PlayerPrefs.SetFloat("Senstivity", SettingSensSlider.value);
    }
    
    public void ModeSelectionBtn(int Index)
    {
        ModeChoosed = Index;
    }





    public void NextButtonFun()
    {
        // Mode 1 opens missions and mode 2 starts survival. With no mode picked (0), nothing
        // happens.
        if (m_currentPanel == 2)
        {
            if (ModeChoosed == 1)
                MissionBtnFun();//if the mode is mission and we clicked next btn then panel change to mission panel
            if (ModeChoosed == 2)
                SurvivalButtonFun();//if the mode is survival and click next btn then game is loaded from here
        }

        //if current panel is mission panel and also any mission is selected then mission is selected and load the level
        else if (m_currentPanel == 3 && MissionSelect != -1)
        {
            // LevelManager reads this key on start. Scene 1 holds missions and scene 2 holds
            // survival.
            PlayerPrefs.SetInt("SelectedLevel", MissionSelect);
            LoadingScreen.SetActive(true);
            SceneManager.LoadSceneAsync(1);

        }

        if (AdsManager.instance)
        {
            if (bannermade)
            {
                AdsManager.instance.destroy_banner2();
                bannermade = false;
            }
        }

    }

    //survival
    void SurvivalButtonFun()
    {
        LoadingScreen.SetActive(true);
        SceneManager.LoadSceneAsync(2);
    }

    //giving index to specific button in mission panel
    public void MissionSpecificButtonCode(int indx)
    {
        MissionSelect = indx;
    }



    public void SelectGunButton()
    {
        PlayerPrefs.SetInt("SelectedGun", GunChoosed);
        //after selecting gun change the panel also
        ModeBtnFun();
    }
    public void BuyGunButton()
    {
       
        // At most one branch matches. The purchase deducts cash, marks "Gun<n>" owned and selects
        // the gun. For example, 1000 cash buying gun 3 leaves 200.
        if (GunChoosed == 1 && PlayerPrefs.GetInt("TotalCash") >= 400)
        {
            //decrement the amount
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 400);

            //save the purchased gun in PlayerPref
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);

            //after buying player select the gun using SelectGunButton function
            SelectGunButton();
        }
        if (GunChoosed == 2 && PlayerPrefs.GetInt("TotalCash") >= 600)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 600);
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
        }
        if (GunChoosed == 3 && PlayerPrefs.GetInt("TotalCash") >= 800)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 800);
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
        }
        if (GunChoosed == 4 && PlayerPrefs.GetInt("TotalCash") >= 1400)
        {
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - 1400);
            PlayerPrefs.SetInt("Gun" + GunChoosed, 1);
            SelectGunButton();
        }
    }


    /// <summary>
    /// Uses the Unity Ads placement "rewardedVideo". Only ShowResult.Finished pays.
    /// </summary>
    public void ShowRewardedVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // Each finished video adds 100 cash.
            PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash")+100);
            Debug.Log("Video completed - Offer a reward to the player");
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
         
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }

  

    public void CrossPromo_Infinity()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galtetor.infinity.battlefield.shooting");
    }
    public void CrossPromo_ArmyAnti()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galtetor.armyantiterrorism.swatstrike.commandoshooter");
    }

}
