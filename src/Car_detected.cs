/*
 * Trigger zone around the player's car. When the player is on foot and "Car_player" enters, it
 * shows the ugon prompt. It also copies that car's transform, controller, camera views, name, body
 * and interior into Control for button_ugon to use. Leaving the zone hides the prompt.
 */
using UnityEngine;

public class Car_detected : MonoBehaviour
{
    public GameObject ugon;
    private int carsDetected;


    private void Start()
    {
        carsDetected = 0;
    }

    private void OnTriggerExit(Collider other)
    {
        // The by_auto_btn check means these handlers only act when the player is on foot.
        if(other.name == "Car_player" && !control.by_auto_btn.activeSelf)
        {
            ugon.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!control.by_auto_btn.activeSelf)
        {
            if (other.name == "Car_player")
            {
                if (!ugon.activeSelf)
                {
                    ugon.SetActive(true);
                }
                Cameras cameras = other.GetComponent<Cameras>();
                control.car_transform = other.transform;
                control.carcontroll = control.car_transform.GetComponent<RCCCarControllerV2>();
                // Applies the current static steering choice to the newly detected car.
                control.carcontroll.useAccelerometerForSteer = Control.girocontrol;
                control.carcontroll.steeringWheelControl = Control.rulecontrol;

                // Only slots 0 to 4 are overwritten, so the car's Cameras.View needs at least five
                // entries. Control's on-foot views at 5 and 6 are left alone.
                control.View[0] = cameras.View[0];
                control.View[1] = cameras.View[1];
                control.View[2] = cameras.View[2];
                control.View[3] = cameras.View[3];
                control.View[4] = cameras.View[4];
                control.name_car = cameras.name_car;
                control.car_body = cameras.car_body;
                control.car_salon = cameras.car_salon;
                carsDetected++;
            }
            // carsDetected only ever increases, so once any car has been detected this clear never
            // runs again.
            if(carsDetected == 0)
            {
  
                control.name_car = string.Empty;
            }
        }
    }

    public Control control;
}
