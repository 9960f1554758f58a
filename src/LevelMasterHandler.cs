/*
 * Sets up the current level in the Game scene and handles a win. On Start it shows the objective
 * screen, freezes time, activates only levels[levelIndex - 1] and shows the matching objective
 * text, so StaticClass.levelIndex is 1-based and levels needs ten entries. A win freezes time,
 * shows levelWin, calls the Android activity, adds 100 to CurrentCash and raises LevelsUnlocked to
 * one past the level won.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMasterHandler : MonoBehaviour {

    public string[] objectiveStatements;
    public GameObject levelWin;
    public GameObject objectiveScreen;
    public Text objectiveStatement;
    public GameObject[] levels;
    public Text customs;

    void Start() { objectiveScreen.SetActive(true);
        LoadNextLevel();
    }
    void LoadNextLevel()
    {
        Time.timeScale = 0f;
        // All ten level objects are switched off before one is switched on, so levelIndex 3 leaves
        // only levels[2] active.
        for(int i = 0; i<10; i++)
        {
            levels[i].SetActive(false);
        }
        levels[StaticClass.levelIndex - 1].SetActive(true);
        objectiveStatement.GetComponent<Text>().text = objectiveStatements[StaticClass.levelIndex - 1];
        
    }
    public void LevelWinFunction()
    {
        
        Time.timeScale = 0f;
        levelWin.SetActive(true);


        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                obj_Activity.Call("Move");
            }
        }

        // The 100-coin reward is paid on every win, including replays of a level already passed.
        PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") + 100);
        // Winning level N unlocks N+1. The <= test only ever raises LevelsUnlocked: with 5
        // unlocked, winning level 2 skips the write because 5 is not <= 3, and customs keeps its
        // text. Level 10 has no branch, so it earns only the coins.
        if(StaticClass.levelIndex == 1)
        {
            if(PlayerPrefs.GetInt("LevelsUnlocked")<=2)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 2);
                customs.text = "2";
            }
            
        }
        else if (StaticClass.levelIndex == 2)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 3)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 3);
                customs.text = "3";
            }
            
        }
        else if (StaticClass.levelIndex == 3)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 4)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 4);
                customs.text = "4";
            }
           
        }
        else if (StaticClass.levelIndex == 4)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 5)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 5);
                customs.text = "5";
            }
         
        }
        else if (StaticClass.levelIndex == 5)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 6)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 6);
                customs.text = "6";
            }
           
        }
        else if (StaticClass.levelIndex == 6)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 7)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 7);
                customs.text = "7";
            }
         
        }
        else if (StaticClass.levelIndex == 7)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 8)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 8);
                customs.text = "8";
            }
        
        }
        else if (StaticClass.levelIndex == 8)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 9)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 9);
                customs.text = "9";
            }
           
        }
        else if (StaticClass.levelIndex == 9)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 10)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 10);
                customs.text = "10";
            }
     
        }
    }
}
