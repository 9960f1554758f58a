/*
 * Reacts to what enters this object's trigger. Pedestrians are killed while
 * MoveBehaviour.pantherattack is set, cars count toward StaticClass.carsdestroyed on levels 4, 7,
 * 8 and 10, and trees are given a Rigidbody so physics can move them.
 */
using UnityEngine;

public class DogAttackHandler : MonoBehaviour
{
    GameObject car;
    bool once;
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Pedestrians"&&MoveBehaviour.pantherattack)
        {
            other.gameObject.GetComponent<PadestrianHandler>().Death();
            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        if(other.gameObject.tag=="car")
        {
            // once stops repeat hits; it is cleared 5 s later.
            if (!once)
            {
                once = true;
                Invoke("activateonce", 5f);
                if (StaticClass.levelIndex == 4 || StaticClass.levelIndex == 7 || StaticClass.levelIndex == 8 || StaticClass.levelIndex == 10)
                {
                    // Cars with ObjectDestruction are counted through the Destruction message;
                    // others are counted at once. Because once blocks car hits for 5 s, car is not
                    // replaced before firebumb runs at 2 s.
                    if (other.gameObject.GetComponent<ObjectDestruction>() != null)
                    {
                        Debug.Log("cars destroyed" + StaticClass.carsdestroyed);
                        car = other.gameObject;
                        // Destruction is sent 2 s after contact.
                        Invoke("firebumb", 2f);
                    }
                    else StaticClass.carsdestroyed++;
                }
            }
        }
        if (other.gameObject.tag == "tree")
        {
            GameObject tree = other.gameObject;
            // The Rigidbody is added only when missing, so a tree that already has one keeps its
            // own mass.
            if (other.gameObject.GetComponent<Rigidbody>() == null)
            {
                tree.AddComponent<Rigidbody>();
                tree.GetComponent<Rigidbody>().mass = 1;
            }
            
        }
    }
    void firebumb()
    {
        car.SendMessage("Destruction");
    } 
    void activateonce()
    {
        once = false;
    }
}
