// Stand-in for the car-physics asset's car controller: the settings and engine switch the game
// sets. It does no driving; the host moves the car.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;
    public bool engineRunning;

    /// <summary>
    /// Starts a stopped engine and stops a running one.
    /// </summary>
    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }
}
