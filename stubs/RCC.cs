// Plain stand-in for the RCC car controller asset, which can't be had: the fields the game sets, no physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl;
    public bool useAccelerometerForSteer;
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}
