/*
 * Moves myplayer to the playerposition transform's position once, at scene start.
 */
using UnityEngine;

public class LevelStartHandler : MonoBehaviour
{
    public Transform playerposition;
    public GameObject myplayer;
    void Start()
    {
        myplayer.transform.position = playerposition.transform.position;
    }
}
