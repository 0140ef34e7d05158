/*
 * Drives the main menu. Awake hides lock overlays for levels whose saved progress key matches, and
 * Start picks which panel opens, going back to a level group panel when GroundController.Nextbtn
 * is set. Button handlers lead the player from the play panel to train selection, which stores
 * currenttrain, then to level selection and a group panel. There LevelBtnClick stores levelNum and
 * loads a scene offset from the menu's build index. Both static fields outlive the scene load and
 * are read by the gameplay scripts. Escape toggles a quit panel, and several handlers call
 * AdsManager before switching panels.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class MainMenu : MonoBehaviour {
    /// <summary>
    /// Train choice set by Truck (1), Bus (2) and Trucki (3). Rotating and ScrollBarEvent read it
    /// to pick a sprite and a speed factor, and while it keeps its default 0 neither of them
    /// changes anything.
    /// </summary>
    public static int currenttrain;
    public GameObject PlayPanel,trainselpanel ,LevelSelPanel,QuitPanel;
    bool isquit=false;
    public GameObject loadingpanel;
    
    /// <summary>
    /// Level chosen in LevelBtnClick, from 1 to 15; being static it survives the scene change and
    /// is read back by Start and by ScrollBarEvent.
    /// </summary>
    public static int levelNum=0;

    public GameObject[] Levelpanel;

    /// <summary>
    /// Lock overlays, one per level from 2 to 15: index i covers level i + 2, so Awake needs at
    /// least 14 entries.
    /// </summary>
    [SerializeField]
    GameObject[] Lockecbtn;

    
    
    void Awake()
    {
        // A level counts as unlocked only when key LevelN holds exactly N; a missing key reads as
        // 0 and leaves its overlay shown. Level 1 has no overlay.
        if(PlayerPrefs.GetInt("Level2") == 2)
        {
            Lockecbtn[0].SetActive(false);
        }
        if(PlayerPrefs.GetInt("Level3") == 3)
        {
            Lockecbtn[1].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level4") == 4)
        {
            Lockecbtn[2].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level5") == 5)
        {
            Lockecbtn[3].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level6") == 6)
        {
            Lockecbtn[4].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level7") == 7)
        {
            Lockecbtn[5].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level8") == 8)
        {
            Lockecbtn[6].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level9") == 9)
        {
            Lockecbtn[7].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level10") == 10)
        {
            Lockecbtn[8].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level11") == 11)
        {
            Lockecbtn[9].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level12") == 12)
        {
            Lockecbtn[10].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level13") == 13)
        {
            Lockecbtn[11].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level14") == 14)
        {
            Lockecbtn[12].SetActive(false);
        }
        if (PlayerPrefs.GetInt("Level15") == 15)
        {
            Lockecbtn[13].SetActive(false);
        }
    }

    public void ToggleSound()
    {
        // A missing SoundSettings key reads as 0, so the first toggle stores 1 and unpauses audio;
        // a stored value other than 0 or 1 is left as it is and nothing happens.
        int IsSoundOn = PlayerPrefs.GetInt("SoundSettings");
        if (IsSoundOn == 1)
        {
            PlayerPrefs.SetInt("SoundSettings", 0);
            AudioListener.pause = true;
        }
        else if (IsSoundOn == 0)
        {
            PlayerPrefs.SetInt("SoundSettings", 1);
            AudioListener.pause = false;
        }
    }

    void Start()
    {
		
        // When GroundController.Nextbtn is set, the menu reopens on the group panel for the
        // current levelNum: below 5 gives panel 0, 5 to 9 gives panel 1, from 10 on panel 2.
        if (GroundController.Nextbtn)
        {
            if(levelNum < 5)
            {
                Levelpanel[0].SetActive(true);
                PlayPanel.SetActive(false);
                LevelSelPanel.SetActive(false);
                QuitPanel.SetActive(false);
                loadingpanel.SetActive(false);
            }
            else if(levelNum >= 5 && levelNum < 10)
            {
                Levelpanel[1].SetActive(true);
                PlayPanel.SetActive(false);
                LevelSelPanel.SetActive(false);
                QuitPanel.SetActive(false);
                loadingpanel.SetActive(false);
            }
            else if(levelNum >= 10)
            {
                Levelpanel[2].SetActive(true);
                PlayPanel.SetActive(false);
                LevelSelPanel.SetActive(false);
                QuitPanel.SetActive(false);
                loadingpanel.SetActive(false);
            }
            
        }

        else
        {
            PlayPanel.SetActive(true);
            LevelSelPanel.SetActive(false);
            QuitPanel.SetActive(false);
            loadingpanel.SetActive(false);            
        }

        // timeScale is global and persists across scene loads, so it is reset here in case the
        // previous scene left the game paused at 0.
        Time.timeScale = 1;
    }

    void Update()
    {
        // Escape only acts while PlayPanel is showing: the first press calls the ad hook and opens
        // QuitPanel, and the next press closes it. Quit() hides PlayPanel, so after it Escape no
        // longer toggles the panel.
        if (Input.GetKeyDown(KeyCode.Escape) && !QuitPanel.activeSelf && PlayPanel.activeSelf)
        {
            AdsManager.Instance.ShowStartApp();
            QuitPanel.SetActive(true);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && QuitPanel.activeSelf && PlayPanel.activeSelf)
        {
            QuitPanel.SetActive(false);
        }
    }


    /// <summary>
    /// Maps a button name to a level number and a scene. D1 to D5 give levels 1 to 5 and load build
    /// index + 1, B1 to B5 give 6 to 10 and + 2, and S1 to S5 give 11 to 15 and + 3. For example,
    /// B3 from a menu at build index 0 sets levelNum 8 and loads scene 2, and any other name does
    /// nothing. levelNum is stored before the load so the next scene can read it, and the loading
    /// panel is shown first.
    /// </summary>
    public void LevelBtnClick(string btnname)
    {
        if (btnname == "D1")
        {
            levelNum = 1;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (btnname == "D2")
        {
            levelNum = 2;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (btnname == "D3")
        {
            levelNum = 3;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (btnname == "D4")
        {
            levelNum = 4;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 1);
        }
        else if (btnname == "D5")
        {
            levelNum = 5;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 1);

        }
        else if (btnname == "B1")
        {
            levelNum = 6;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 2);
        }
        else if (btnname == "B2")
        {
            levelNum = 7;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 2);
        }
        else if (btnname == "B3")
        {
            levelNum = 8;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial(); 
            Application.LoadLevel(Application.loadedLevel + 2);
        }
        else if (btnname == "B4")
        {
            levelNum = 9;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 2);
        }
        else if (btnname == "B5")
        {
            levelNum = 10;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 2);
        }
        else if (btnname == "S1")
        {
            levelNum = 11;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 3);
        }
        else if (btnname == "S2")
        {
            levelNum = 12;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 3);
        }
        else if (btnname == "S3")
        {
            levelNum = 13;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel + 3);
        }
        else if (btnname == "S4")
        {
            levelNum = 14;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial(); 
            Application.LoadLevel(Application.loadedLevel + 3);
        }
        else if (btnname == "S5")
        {
            levelNum = 15;
            loadingpanel.SetActive(true);
            AdsManager.Instance.ShowInterstitial(); 
            Application.LoadLevel(Application.loadedLevel + 3);
        }
    }

    /// <summary>
    /// Dlevel, Blevel and Slevel open group panels 0, 1 and 2, matching the D, B and S button
    /// prefixes, and hide the level selection.
    /// </summary>
    public void Dlevel()
    {
        Levelpanel[0].SetActive(true);
        LevelSelPanel.SetActive(false);
    }
    public void Blevel()
    {
        Levelpanel[1].SetActive(true);
        LevelSelPanel.SetActive(false);
    }
    public void Slevel()
    {
        Levelpanel[2].SetActive(true);
        LevelSelPanel.SetActive(false);
    }
   
    /// <summary>
    /// playbutn, bacckbtn, trainback and levelselback each move one step along the chain of play
    /// panel, train selection and level selection; bacckbtn and trainback do the same thing.
    /// </summary>
    public void playbutn()
    {
        PlayPanel.SetActive(false);
        trainselpanel.SetActive(true);
    }
    public void bacckbtn()
    {
        trainselpanel.SetActive(false);
        PlayPanel.SetActive(true);   
    }
    /// <summary>
    /// Opens the quit confirmation in place of the play panel; Yes exits the application and No
    /// only hides the confirmation.
    /// </summary>
    public void Quit()
    {
        QuitPanel.SetActive(true);
        PlayPanel.SetActive(false);
    }
    public void Yes()
    {
        Application.Quit();
    }
    public void No()
    {
        QuitPanel.SetActive(false);
        isquit = false;
    }
    /// <summary>
    /// Truck, Bus and Trucki differ only in the currenttrain value they store (1, 2 or 3) before
    /// moving on to level selection.
    /// </summary>
    public void Truck()
    {
        AdsManager.Instance.ShowStartApp(); 
        currenttrain = 1;
        LevelSelPanel.SetActive(true);
        trainselpanel.SetActive(false);
    }
    public void Bus()
    {
        AdsManager.Instance.ShowStartApp(); 
        currenttrain = 2;
        LevelSelPanel.SetActive(true);
        trainselpanel.SetActive(false);
    }
    public void Trucki()
    {
        AdsManager.Instance.ShowStartApp(); 
        currenttrain = 3;
        LevelSelPanel.SetActive(true);
        trainselpanel.SetActive(false);
    }
    
    public void trainback()
    {
        trainselpanel.SetActive(false);
        PlayPanel.SetActive(true);
    }

    public void levelselback()
    {
        LevelSelPanel.SetActive(false);
        trainselpanel.SetActive(true);
    }

    /// <summary>
    /// more, RATEUS, buslink and trucklink each open a fixed store page through
    /// Application.OpenURL.
    /// </summary>
    public void more()
    {
        Application.OpenURL
        ("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }

    public void RATEUS()
    {
        Application.OpenURL
        ("https://play.google.com/store/apps/details?id=com.example.trainsim");
    }

    public void buslink()
    {
        Application.OpenURL
        ("https://play.google.com/store/apps/details?id=com.example.racing&hl=en");
    }

    public void trucklink()
    {
        Application.OpenURL
        ("https://play.google.com/store/apps/details?id=com.example.sniper&hl=en");
    }

}
