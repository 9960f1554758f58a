/*
 * On the first Player contact, swaps foodongoat for groundfood and reports a win to the
 * LevelMasterHandler tagged Levels 5 seconds later. once is never reset, so later contacts do
 * nothing.
 */
using UnityEngine;

public class dropfood : MonoBehaviour
{
    public GameObject foodongoat;
    public GameObject groundfood;
    bool once=true;
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            if (once)
            {
                once = false;
                foodongoat.SetActive(false);
                groundfood.SetActive(true);
                Invoke("gamewin", 5f);
            }
        }
    }
    void gamewin()
    {
        GameObject.FindGameObjectWithTag("Levels").GetComponent<LevelMasterHandler>().LevelWinFunction();
    }
}
