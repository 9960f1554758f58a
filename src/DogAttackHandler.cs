using UnityEngine;

public class DogAttackHandler : MonoBehaviour
{
    GameObject car;
    bool once;
    /// <summary>
    /// Pedestrians die only while MoveBehaviour.pantherattack is set; child 0 of the pedestrian is
    /// switched on at death.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Pedestrians"&&MoveBehaviour.pantherattack)
        {
            other.gameObject.GetComponent<PadestrianHandler>().Death();
            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        if(other.gameObject.tag=="car")
        {
            // once stops repeat hits; it is cleared 5 s later only when a destructible car was
            // hit, so a plain car hit keeps it set.
            if (!once)
            {
                once = true;
                // Only levels 4, 7, 8 and 10 count car hits.
                if (StaticClass.levelIndex == 4 || StaticClass.levelIndex == 7 || StaticClass.levelIndex == 8 || StaticClass.levelIndex == 10)
                {
                    if (other.gameObject.GetComponent<ObjectDestruction>() != null)
                    {
                        Debug.Log("cars destroyed" + StaticClass.carsdestroyed);
                        car = other.gameObject;
                        // Destruction is sent 2 s after contact; car is overwritten by any later
                        // car or tree contact before that.
                        Invoke("firebumb", 2f);
                        Invoke("activateonce", 5f);
                    }
                    else StaticClass.carsdestroyed++;
                }
            }
        }
        if (other.gameObject.tag == "tree")
        {
            car = other.gameObject;
            // A Rigidbody is added only once, with mass 1, so the player can push the tree over.
            if (other.gameObject.GetComponent<Rigidbody>() == null)
            {
                car.AddComponent<Rigidbody>();
                car.GetComponent<Rigidbody>().mass = 1;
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
