/*
 * Drives the main menu scene. Button names passed to OnButton switch between the main menu,
 * settings, character, level and exit panels, choose a level and show the loading panel, or quit.
 * Every frame the two settings sliders are copied into StaticClass, and the music value sets the
 * volume of three audio sources. On Android, the back key moves back one panel: main menu to exit
 * prompt, character screen to main menu, and level screen to character screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuSceneHandler : MonoBehaviour
{
    public GameObject mainMenu;
    public GameObject exitScreen;
    public GameObject levelScreen;
    public GameObject loading;
    public GameObject settings;
    public GameObject characterScreen;
    public GameObject sensitivitySlider;
    public GameObject musicSlider;
    public AudioClip buttonSound;

    public GameObject controlGuide;

    public GameObject WatchVideo;
    bool once;

    public GameObject characterPreview;
    void OnEnable()
    {
    }
    void Start()
    {
    }
    void Update()
    {
        // Here the sliders are the source, so their values in the scene become the stored
        // settings; nothing copies StaticClass into them first.
        StaticClass.sensitivity = sensitivitySlider.GetComponent<Slider>().value;
        StaticClass.music = musicSlider.GetComponent<Slider>().value;
        GetComponent<AudioSource>().volume = StaticClass.music;
        characterScreen.GetComponent<AudioSource>().volume = StaticClass.music;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = StaticClass.music;

        // Only the first active panel in this order reacts, so if two are active the main menu
        // handles the key.
        if (mainMenu.activeSelf)
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                    exitScreen.SetActive(true);
            }
        }
        else if(characterScreen.activeSelf)
        {
           
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    characterScreen.SetActive(false);
                    mainMenu.SetActive(true);
                }
                    
            }
        }
        else if(levelScreen.activeSelf)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    levelScreen.SetActive(false);
                    characterScreen.SetActive(true);
                    characterPreview.SetActive(true);
                }
            }
        }
        
    }
   
   
    /// <summary>
    /// number is stored as a 1-based level, which LevelMasterHandler maps to levels[number - 1].
    /// </summary>
    public void OnLevelButton(int number)
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        StaticClass.levelIndex = number;
        loading.SetActive(true);
    }

    
    public void OnButton (string name)
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        switch (name)
        {
            case "Play":
                characterScreen.SetActive(true);
                mainMenu.SetActive(false);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("Move");
                    }
                }

                break;
            
            case "Exit":
                exitScreen.SetActive(true);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("Move");
                    }
                }
                break;
            case "Settings":
                settings.SetActive(true);
                break;
            case "Cross":
                settings.SetActive(false);
                break;
            case "RateUs":

                break;
            case "MoreGames":

                break;
            case "Yes":
                // Application.Quit has no effect in the editor.
                Application.Quit();
                break;
            case "No":
                exitScreen.SetActive(false);
                break;
            // Game1 to Game4 select levels 1 to 4 directly.
            case "Game1":
                OnLevelButton(1);
                break;
            case "Game2":
                OnLevelButton(2);
                break;
            case "Game3":
                OnLevelButton(3);
                break;
            case "Game4":
                OnLevelButton(4);
                break;
            case "LevelBack":
                characterPreview.SetActive(true);
                characterScreen.SetActive(true);
                levelScreen.SetActive(false);
                break;
            case "LevelNext":
                // Uses whatever levelIndex is already stored, unlike the Game buttons, which set
                // it first.
                loading.SetActive(true);
                levelScreen.SetActive(false);
                break;
            case "Reset":
                // Both sliders are set to 0.5, and Update copies them into StaticClass on the next
                // frame.
                musicSlider.GetComponent<Slider>().value = 0.5f;
                sensitivitySlider.GetComponent<Slider>().value = 0.5f;
                break;
            case "ControlGuide":
                controlGuide.SetActive(true);
                break;
            case "ControlGuideOK":
                controlGuide.SetActive(false);
                break;
        }

    }
    /// <summary>
    /// Only logs the balance and calls the activity's Reward method; it adds no coins itself.
    /// </summary>
    public void RewardVideoFunction()
    {
        Debug.Log(PlayerPrefs.GetInt("CurrentCash"));
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("Reward");
            }
        }
    }
    void RewardCoins()
    {
        PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") + 100);
        Debug.Log(PlayerPrefs.GetInt("CurrentCash"));
    }
    /// <summary>
    /// Builds a mailto link with an escaped subject and a body that carries the device model and
    /// OS, then opens it through the platform.
    /// </summary>
    public void EmailUs()
    {
        string email = "feedback@studio.example";
        string subject = MyEscapeURL("FEEDBACK/SUGGESTION");
        string body = MyEscapeURL("Please Enter your message here" + "\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
