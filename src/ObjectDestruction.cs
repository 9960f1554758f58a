using UnityEngine;

public class ObjectDestruction : MonoBehaviour
{
    /// <summary>
    /// Sent by DogAttackHandler 2 s after the hit: counts the car and takes the wreck out of play.
    /// </summary>
    void Destruction()
    {
        StaticClass.carsdestroyed++;
        gameObject.SetActive(false);
    }
}
