/*
 * A Player entering this trigger freezes time and shows gameover, unless gameover is already
 * showing.
 */
using UnityEngine;

public class levelfail : MonoBehaviour
{
    public GameObject gameover;
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (!gameover.activeSelf)
            {
                Time.timeScale = 0f;
                gameover.SetActive(true);
            }
        }
    }
}
