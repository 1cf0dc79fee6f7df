// Stand-in for the car-physics asset's chase camera: it follows playerCar from behind at height.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float height = 2f;
    // How far behind the car it rides.
    private const float distance = 6f;

    void LateUpdate()
    {
        if (playerCar == null)
        {
            return;
        }
        transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
        transform.LookAt(playerCar);
    }
}
