// Stand-in for the third-person controller asset that the player and the camera come from, which is not
// in the repo: only the members that the game's scripts use.
using UnityEngine;

public class MoveBehaviour : MonoBehaviour
{
    // True while the player attacks.
    public static bool pantherattack;
}

public class ThirdPersonOrbitCamBasic : MonoBehaviour
{
    public float horizontalAimingSpeed, verticalAimingSpeed;
}
