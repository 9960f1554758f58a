using UnityEngine;

public class PadestrianHandler : MonoBehaviour
{
    /// <summary>
    /// The dead pedestrian stays in the scene but loses its tag, so a later contact leaves it alone.
    /// </summary>
    public void Death()
    {
        gameObject.tag = "Untagged";
    }
}
