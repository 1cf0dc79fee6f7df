/*
 * Drives a third-person player from two on-screen joystick handles: each frame, unless
 * control.by_auto_btn is active, Update turns each handle's offset from the rest position recorded
 * in Start into joy, takes turning from the LookAround axis, and moves the CharacterController
 * forward, back or sideways while yawing the body. The same pass sets the Animator's speed,
 * velocity and Weapon_Type values from the WeaponController's current weapon, fires the reload
 * trigger once per empty magazine, and every tenth frame moves the crosshair marker. Start must
 * run first, since it fetches the components and records the handle rest positions.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityStandardAssets.CrossPlatformInput;

public class Move_player : MonoBehaviour
{
    private CharacterController controller;
    private Camera main;
    public Rigidbody rigid;
    public Animator animator;
    private Animation anim;
    public Control control;
    /// <summary>
    /// Stick deflection in units of 50 screen pixels from the rest position; a handle 40 pixels
    /// right of rest gives joy.x 0.8.
    /// </summary>
    public Vector2 joy;
    /// <summary>
    /// x comes from the LookAround input axis and is what steers yaw; y is the second handle's
    /// vertical offset divided by 50.
    /// </summary>
    public Vector2 joyHor;
    public RectTransform joy1;
    public RectTransform joy2;
    public Vector2 joystart;
    public Vector2 joyHorstart;
    /// <summary>
    /// Base speed in units per second, multiplied by the square of the stick deflection, so half
    /// deflection gives a quarter of the factor.
    /// </summary>
    public float speedMove = 50.0f;
    /// <summary>
    /// Yaw step in degrees per frame, multiplied by the square of joyHor.x and by 2.
    /// </summary>
    public float speedRotation = 2.0f;
    public WeaponController wpc;
    public Transform body;
    public GameObject cross;
    public RectTransform crossCanvas;
    
    /// <summary>
    /// Animator Weapon_Type value, one above the current weapon id.
    /// </summary>
    private int type;
    /// <summary>
    /// vSpeed falls by this much per second off the ground; each Move call then scales vSpeed by
    /// deltaTime again.
    /// </summary>
    private float gravity = 1f;
    /// <summary>
    /// Scales the random jitter that PlaceCrosshair draws per axis, in the range -OFFSET to OFFSET.
    /// </summary>
    public float OFFSET;
    public aim sanar;
    public Transform target;
    public GameObject view;
    /// <summary>
    /// Vertical speed carried between frames; zeroed on the ground and lowered by gravity before
    /// each move.
    /// </summary>
    private float vSpeed;
    private Transform viewstart;
    
    public Cam cam;
    // Start is called before the first frame update
    void Start()
    {
        main = Control.GameController.camera.GetComponent<Camera>();
        rigid = GetComponent<Rigidbody>();
        controller = GetComponent<CharacterController>();
        sanar = FindObjectOfType<aim>();
        wpc = GetComponent<WeaponController>();
        // Rest positions of both handles in screen space; every later offset is measured from
        // these, so they must be read before the player touches the sticks.
        joyHorstart = new Vector2(joy2.transform.position.x, joy2.transform.position.y);
        joystart = new Vector2(joy1.transform.position.x, joy1.transform.position.y);
        viewstart = view.transform;
        viewstart.position = view.transform.position;
        viewstart.rotation = view.transform.rotation;
        viewstart.localRotation = view.transform.localRotation;
    }

    /// <summary>
    /// Returns the element nearest to target, but only among those within 100 units (squared
    /// distance below 10000); if none is that close, the random starting pick is returned, and an
    /// empty list gives null.
    /// </summary>
    GameObject ClosestObject(List<GameObject> obj, GameObject target)
    {
        float minDist = 10000;
        if (obj.Count > 0)
        {
            GameObject closest = obj[Random.Range(0, obj.Count)];
            for (int i = 0; i < obj.Count; i++)
            {
                // Squared distances are compared, so no square root is taken; minDist shrinks to
                // each closer hit.
                if ((target.transform.position - obj[i].transform.position).sqrMagnitude < minDist)
                {
                    minDist = (target.transform.position - obj[i].transform.position).sqrMagnitude;
                    closest = obj[i];
                }
            }
            return closest;
        }
        return null;
    }

    void PlaceCrosshair()
    {
        // Runs on frames 1, 11, 21 and so on, so the marker moves every tenth frame.
        if (Time.frameCount % 10 == 1)
        {
            float offset_x = Random.Range(-1f, 1f) * OFFSET;
            float offset_y = Random.Range(-1f, 1f) * OFFSET;
            float offset_z = Random.Range(-1f, 1f) * OFFSET;

            Vector3 offset_v = new Vector3(offset_x, offset_y, offset_z);
            Vector3 direction = wpc.weapons[wpc.currentWeaponId].transform.forward;
            // The ray starts 0.25 units ahead of the current weapon along its forward axis and
            // reaches 50 units.
            Ray ray = new Ray(wpc.weapons[wpc.currentWeaponId].transform.position + direction * 0.25f, direction);
            RaycastHit hit;
            // With no hit and no target the marker stays where it was.
            if (Physics.Raycast(ray, out hit, 50) || wpc.weapons[wpc.currentWeaponId].target != null)
            {
                // A weapon target wins over the ray hit; the marker is placed 0.5 units above it.
                if (wpc.weapons[wpc.currentWeaponId].target != null)
                {
                    cross.transform.position = wpc.weapons[wpc.currentWeaponId].target.position;
                    cross.transform.position = new Vector3(cross.transform.position.x, cross.transform.position.y + 0.5f, cross.transform.position.z);
                    // LookAt turns the marker to face the player.
                    cross.transform.LookAt(gameObject.transform.position);
                }
                else
                {
                    cross.transform.position = hit.point;
                    cross.transform.LookAt(gameObject.transform.position);
                }
            }
        }
        
    }

   

    /// <summary>
    /// Weapon ids 0 to 6 map to types 1 to 7; any other id leaves type at its previous value.
    /// </summary>
    void UpdateWeaponType()
    {
        switch (wpc.currentWeaponId)
        {
            case 0:
                type = 1;
                break;//пистолет
            case 1:
                type = 2;
                break;//дробовик
            case 2:
                type = 3;
                break;//автомат
            case 3:
                type = 4;
                break;//пулемет
            case 4:
                type = 5;
                break; // винтовка
            case 5:
                type = 6;
                break;//гранатомет
            case 6:
                type = 7;
                break;//гранаты
        }
    }

    /// <summary>
    /// Latches after the reload trigger fires so an empty magazine fires it once; it clears as soon
    /// as the magazine holds bullets.
    /// </summary>
    bool oneshot;

    void Update()
    {
        // While this object is active the whole update is skipped, including gravity and the
        // animator updates.
        if (!control.by_auto_btn.activeSelf)
        {
            float lookAround = CrossPlatformInputManager.GetAxis("LookAround");
            float vertical = CrossPlatformInputManager.GetAxis("Vertical");

            // The animated model is kept on the player's position and heading each frame.
            animator.gameObject.transform.eulerAngles = transform.eulerAngles;
            animator.gameObject.transform.position = transform.position;

            float joy_x = (joy1.transform.position.x - joystart.x) / 50;
            float joy_y = (joy1.transform.position.y - joystart.y) / 50;
            float joyHor_x = (joy2.transform.position.x - joyHorstart.x) / 50;
            float joyHor_y = (joy2.transform.position.y - joyHorstart.y) / 50;

            joy = new Vector2(joy_x, joy_y);
            joyHor = new Vector2(lookAround, joyHor_y);

            PlaceCrosshair();
            UpdateWeaponType();
            animator.SetInteger("Weapon_Type", type);

            if (wpc.weapons[wpc.currentWeaponId].bulletsInMag <= 0)
            {
                if (!oneshot)
                {
                    Debug.Log("reload");
                    animator.SetTrigger("reload");
                    oneshot = true;
                }
            }
            else
            {
                UpdateWeaponType();
                animator.SetInteger("Weapon_Type", type);
                oneshot = false;
                // The trigger is set on every frame isFire stays true; weapon id 5 (type 6) uses
                // the granede trigger instead of shoot.
                if (wpc.isFire)
                {
                    if (type != 6)
                    {
                        animator.SetTrigger("shoot");
                    }
                    else
                    {
                        animator.SetTrigger("granede");
                    }

                }
            }
            // Blend values are the stick deflection in 50-pixel units.
            animator.SetFloat("velocity_x", joy.x);
            animator.SetFloat("velocity_z", joy.y);

            // On the ground the fall starts again from rest.
            if (controller.isGrounded)
                vSpeed = 0;

            // Below the walk, run, back and strafe thresholds only gravity moves the player, and
            // pitch and roll are cleared.
            if (Mathf.Abs(joy.x) <= 0.25f && joy.y <= 0.3f && joy.y >= -0.5f)
            {

                // Gravity builds vSpeed every frame the player is off the ground.
                vSpeed -= gravity * Time.deltaTime;
                Vector3 moveZero = Vector3.zero;
                moveZero.y = vSpeed;
                controller.Move(moveZero * Time.deltaTime);
                animator.SetFloat("Speed_f", 0.0f);

                transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
            }


            //*************************Бег*****************************
            if (joy.y > 0.3f)
            {
                // Above 0.8 forward speed is speedMove * 2 * joy.y squared, so with speedMove 50
                // and joy.y 1 the player covers 100 units per second; between 0.3 and 0.8 it is
                // speedMove * joy.y squared, 12.5 units per second at 0.5.
                if (joy.y > 0.8f)
                {
                    Vector3 move = transform.forward * speedMove * 2 * joy.y * joy.y;
                    vSpeed -= gravity * Time.deltaTime;
                    move.y = vSpeed;
                    controller.Move(move * Time.deltaTime);
                    animator.SetFloat("Speed_f", 0.7f);
                    //*bezy beg*
                    if (joy.x < -0.25f)
                    {
                        // Sideways drift while running uses half the run factor; transform.right
                        // times -1 points left, since squaring joy.x has dropped its sign.
                        move = transform.right * speedMove * 2 * (-1) * joy.x * joy.x * 0.5f;
                        move.y = vSpeed;
                        controller.Move(move * Time.deltaTime);
                        animator.SetFloat("Speed_f", 0.7f);
                    }
                    else if (joy.x > 0.25f)
                    {
                        move = transform.right * speedMove * 2 * joy.x * joy.x * 0.5f;
                        move.y = vSpeed;
                        controller.Move(move * Time.deltaTime);
                        animator.SetFloat("Speed_f", 0.7f);
                    }


                    // Turning while running is handled here, because the later turn blocks exclude
                    // joy.y at 0.8 and above.
                    if (joyHor.x < -0.25f)
                    {
                        // Yaw changes by speedRotation * joyHor.x squared * 2 degrees per frame,
                        // signed by the stick side: with speedRotation 2 and joyHor.x -0.5, the
                        // heading drops by 1 degree each frame.
                        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * joyHor.x * joyHor.x * (-2), 0);
                        animator.SetFloat("Speed_f", 0.7f);
                    }
                    else if (joyHor.x > 0.25f)
                    {
                        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * joyHor.x * joyHor.x * 2, 0);
                        animator.SetFloat("Speed_f", 0.7f);
                    }
                }
                else
                {
                    Vector3 move = transform.forward * speedMove * joy.y * joy.y;
                    vSpeed -= gravity * Time.deltaTime;
                    move.y = vSpeed;
                    controller.Move(move * Time.deltaTime);
                    animator.SetFloat("Speed_f", 0.2f);
                    //*bezy medl*
                    if (joy.x < -0.25f)
                    {

                        move = transform.right * speedMove * (-1) * joy.x * joy.x * 0.5f;
                        move.y = vSpeed;
                        controller.Move(move * Time.deltaTime);
                        animator.SetFloat("Speed_f", 0.2f);
                    }
                    else if (joy.x > 0.25f)
                    {

                        move = transform.right * speedMove * joy.x * joy.x * 0.5f;
                        move.y = vSpeed;
                        controller.Move(move * Time.deltaTime);
                        animator.SetFloat("Speed_f", 0.2f);
                    }


                }
            }
            else if (joy.y < -0.5f)
            {
                // Backing up below -0.5 uses half the walk factor: joy.y -1 with speedMove 50
                // moves 25 units per second backward.
                Vector3 move = transform.forward * speedMove * (-1) * joy.y * joy.y * 0.5f;
                vSpeed -= gravity * Time.deltaTime;
                move.y = vSpeed;
                controller.Move(move * Time.deltaTime);
                animator.SetFloat("Speed_f", 0.2f);
            }


            // ***********************Шаг назад*************************************

            if (joy.y < -0.25f)
            {
                if (joyHor.x < -0.25f)
                {
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * joyHor.x * joyHor.x * (-2), 0);
                    animator.SetFloat("Speed_f", 0.2f);

                }
                else if (joyHor.x > 0.25f)
                {
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * joyHor.x * joyHor.x * 2, 0);

                }
            }
            else if (joy.y < 0.8f)
            {
                if (joyHor.x < -0.25f)
                {
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * joyHor.x * joyHor.x * (-2), 0);
                    animator.SetFloat("Speed_f", 0.2f);

                }
                else if (joyHor.x > 0.25f)
                {
                    transform.eulerAngles = new Vector3(0, transform.eulerAngles.y + speedRotation * joyHor.x * joyHor.x * 2, 0);
                    animator.SetFloat("Speed_f", 0.2f);
                }
            }


            //*************************Шаг вбок**************************************
            if (joy.y > -0.5f && joy.y < 0.3)
            {
                if (joy.x < -0.25f)
                {

                    // Strafe speed is speedMove * joy.x squared * 0.5, so full deflection at
                    // speedMove 50 gives 25 units per second.
                    Vector3 move = transform.right * speedMove * (-1) * joy.x * joy.x * 0.5f;
                    vSpeed -= gravity * Time.deltaTime;
                    move.y = vSpeed;
                    controller.Move(move * Time.deltaTime);
                    animator.SetFloat("Speed_f", 0.2f);
                }
                else if (joy.x > 0.25f)
                {

                    Vector3 move = transform.right * speedMove * joy.x * joy.x * 0.5f;
                    vSpeed -= gravity * Time.deltaTime;
                    move.y = vSpeed;
                    controller.Move(move * Time.deltaTime);
                    animator.SetFloat("Speed_f", 0.2f);
                }
            }

        }
    }
}
