/*
 * Controls the in-game menu. It pauses and resumes through Time.timeScale, reloads or advances the
 * Game scene, and returns to the Menu scene. The settings sliders are loaded from StaticClass in
 * Awake and written back every frame, which also sets this object's music volume and the orbit
 * camera's aiming speed. Several buttons also call a Java method on the current Android activity
 * through UnityPlayer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenuHandler : MonoBehaviour
{
    public GameObject pauseMenu;
    public static bool loadLevelScreen;

    public GameObject sensitivity;
    public GameObject music;

    public GameObject objectiveScreen;

    void Awake()
    {
        // Stored values are loaded first because Update copies the sliders back each frame;
        // without this, the sliders' starting values would overwrite StaticClass.
        music.GetComponent<Slider>().value = StaticClass.music;
        sensitivity.GetComponent<Slider>().value = StaticClass.sensitivity;
    }

    void Update()
    {
        StaticClass.music = music.GetComponent<Slider>().value;
        StaticClass.sensitivity = sensitivity.GetComponent<Slider>().value;
        GetComponent<AudioSource>().volume = StaticClass.music;

        // Both aim speeds are sensitivity times 4, so 0.5 gives 2. The camera is looked up by tag
        // on every frame.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ThirdPersonOrbitCamBasic>().horizontalAimingSpeed = StaticClass.sensitivity * 4f;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ThirdPersonOrbitCamBasic>().verticalAimingSpeed = StaticClass.sensitivity * 4f;
    }

    public void OnButton (string name)
    {
        switch (name)
        {
            case "Pause":
                Time.timeScale = 0f;
                pauseMenu.SetActive(true);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("Move");
                    }
                }
                break;

            case "MainMenu":
                // The destroyed-car count is cleared before leaving so the next scene starts from
                // zero.
                StaticClass.carsdestroyed = 0;
                // timeScale is global and outlives the scene, so it is restored before loading;
                // otherwise the new scene would stay frozen after a pause.
                Time.timeScale = 1f;
                SceneManager.LoadScene("Menu");
                break;

            case "Restart":
                StaticClass.carsdestroyed = 0;
                Time.timeScale = 1f;
                SceneManager.LoadScene("Game");
                // LoadScene takes effect at the end of the frame, so this Android call still runs.
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("Reward1");
                    }
                }
                break;

            case "Resume":
                Time.timeScale = 1f;
                pauseMenu.SetActive(false);
                break;

            case "Next":

                StaticClass.carsdestroyed = 0;
                Time.timeScale = 1f;
                // The static flag keeps its value across the scene load below.
                loadLevelScreen = true;
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("Move");
                    }
                }

                // Levels run from 1 to 10. From 9 the index becomes 10 and Game reloads; from 10
                // play goes back to Menu.
                if (StaticClass.levelIndex < 10)
                {
                    ++StaticClass.levelIndex;
                    SceneManager.LoadScene("Game");
                }
                else SceneManager.LoadScene("Menu");

                break;

            case "Game1":
                break;
            case "Game2":
                break;
            case "Game3":
                break;

            // Undoes the freeze LevelMasterHandler applies while it shows the objective.
            case "ObjectiveOK":
                Time.timeScale = 1f;
                objectiveScreen.SetActive(false);
                using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject obj_Activity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        obj_Activity.Call("Move");
                    }
                }
                break;

                
                
        }
    }
}
