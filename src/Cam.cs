/*
 * Third-person camera that follows target in one of two modes, chosen by Switch. With Switch on,
 * Update smooth-damps pitch and yaw toward the target with roll fixed at 0. It then places the
 * camera haight above the target and up to distance behind it. With Switch off, Update pins the
 * position to the target and FixedUpdate eases the rotation toward it. Start overwrites the
 * inspector values of smooth, distance and haight.
 */
using UnityEngine;

public class Cam : MonoBehaviour
{
    public Transform target;

    public LayerMask lineOfSightMask = 0;

    public  float smooth = .3f;
    public  float distance = 5;
    public  float haight = 5;

    private float yVelocity = 0.0f;
    private float xVelocity = 0.0f;
    public bool Switch;
    private void Start()
    {
        smooth = 0.25f;
        distance = 3.83f;
        haight = 0.70f;
    }

    private void FixedUpdate()
    {
        if (Switch == false)
        {
            // Moves 10% of the remaining angle per physics step, so the rotation approaches the
            // target's without reaching it in one step.
            transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, 0.1f);
        }
    }


    private void Update()
    {
        // When timeScale is 0 the camera holds still.
        if (Time.timeScale != 0)
        {
            if (Switch == true)
            {
                // SmoothDampAngle takes the short way around 360, so 350 to 10 passes through 0.
                // The velocity fields keep state between frames.
                float yAngle = Mathf.SmoothDampAngle(transform.eulerAngles.y, target.eulerAngles.y, ref yVelocity, smooth);
                float xAngle = Mathf.SmoothDampAngle(transform.eulerAngles.x, target.eulerAngles.x, ref xVelocity, smooth);

                transform.eulerAngles = new Vector3(xAngle, yAngle, 0);

                // Rotating back-forward gives the direction from the target toward the camera.
                var direction = transform.rotation * -Vector3.forward;
                var targetCollision = target.position + new Vector3(0f, haight, 0f);
                var currentDistance = AdjustLineOfSight(targetCollision, direction);

                transform.position = target.position + new Vector3(0f, haight, 0f) + (direction * currentDistance);
            }
            else
            {
                this.transform.position = target.position;
            }
        }
    }

    /// <summary>
    /// Casts from the raised target point toward the camera, so a wall 1.5 units away with distance
    /// 3.83 puts the camera at 1.5.
    /// </summary>
    private float AdjustLineOfSight(Vector3 target, Vector3 direction)
    {
        RaycastHit hit;
        if (Physics.Raycast(target, direction, out hit, distance, lineOfSightMask.value))
        {
            return hit.distance;
        }
        else
        {
            return distance;
        }
    }

}
