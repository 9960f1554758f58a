/*
 * Each time the screen is enabled, hides the second child of every level entry below the
 * LevelsUnlocked count.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelectionHandler : MonoBehaviour
{
    public GameObject[] levels;
    void OnEnable()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("LevelsUnlocked"); i++)
        {
            levels[i].transform.GetChild(1).gameObject.SetActive(false);
        }
    }
}
