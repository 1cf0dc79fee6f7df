/*
 * Central game controller, published as the static GameController in Awake. It handles pause and
 * resume, camera modes, getting into and out of cars, radio, steering mode and a wanted level in
 * status. The active state of by_auto_btn is the "player is in a car" flag read throughout here
 * and by other scripts. Update raises status from aggression and lowers it when no bots remain.
 * While the player is on foot, it sets the spawn delay and cap on the GameController in cc and
 * calls MakeBot on a shared timer.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Control : MonoBehaviour
{
    /// <summary>
    /// Resets to on-foot state. The camera follows View[5] in smooth mode, so View needs at least
    /// six entries.
    /// </summary>
    private void Start()
    {
        start = true;

        // Found by type at Start; cc is used on every Update and by the pause, spawn and car
        // buttons.
        this.cc = UnityEngine.Object.FindObjectOfType<GameController>();
        this.i_radio = 0;
        this.ugon.SetActive(false);
        this.cam = 0;
        this.my_camera.target = this.View[5].transform;
        this.my_camera.Switch = true;
        this.camera.transform.localPosition = Vector3.zero;
        this.camera.transform.localEulerAngles = Vector3.zero;
        this.Quit = false;
        this.Replay = false;
        this.Pause = false;
        this.end_menu.SetActive(false);
        this.pause_menu.SetActive(false);
        this.by_auto_btn.SetActive(false);
        this.kppD_btn.SetActive(true);
        this.kppR_btn.SetActive(false);
        // Removes a "Music_intro" object if one exists in the scene.
        GameObject musicIntro = GameObject.Find("Music_intro");
		if (musicIntro != null)
		{
			Destroy(musicIntro);
		}
		Explosion = Resources.Load("Explosion") as GameObject;
    }

    /// <summary>
    /// Set in Awake so that Ai_Man and Death_man, which read Control.GameController in their Start,
    /// find it; if several Controls exist, the last to wake wins.
    /// </summary>
    private void Awake()
    {
        GameController = this;
    }

    private void Update()
    {
     
        // The joystick is hidden every frame while the player is in a car.
        if (this.by_auto_btn.activeSelf == true)
        {
            this.cc.HideJOY();
        }
            // Pausing is detected by timeScale rather than Pause, so scripts that set timeScale =
            // 0 directly, such as car explosions, also freeze the car. pauseHandled makes this run
            // once per pause.
            if (Time.timeScale == 0f)
        {
            if (!this.pauseHandled)
            {

                    // wasInCar remembers that the player was in a car. The button is hidden during
                    // the pause and then restored, along with the car controller, on resume.
                    if (this.by_auto_btn.activeSelf == true)
                    {
                        this.wasInCar = true;
                        this.by_auto_btn.SetActive(false);
                        this.car_transform.GetComponent<RCCCarControllerV2>().enabled = false;
                    }
                    if (this.by_auto_btn.activeSelf == true)

                    {
                        this.car_transform.GetComponent<RCCCarControllerV2>().enabled = false;
                    }
                
                this.pauseHandled = true;
            }
        }
        else
        {
            // Runs on the first unpaused frame after a handled pause and puts the car controller
            // back if the player was driving.
            if (this.pauseHandled)
            {

                    if (this.wasInCar)
                    {
                        this.wasInCar = false;
         
                        this.by_auto_btn.SetActive(true);
                        this.car_transform.GetComponent<RCCCarControllerV2>().enabled = true;
                    }
                    if (this.by_auto_btn.activeSelf == true)
                    {
                        this.car_transform.GetComponent<RCCCarControllerV2>().enabled = true;
                    }

                this.pauseHandled = false;

                
            }
        }
        // _t counts unpaused game time and is shared by both the status decay and the spawn timer
        // below.
        if (!this.Pause)
        {
            this._t += Time.deltaTime;
            if (this.mission == false)
            {
                // Decay: with no bots on either counter, status drops by one each time _t passes
                // half the spawn delay, and aggression is cleared. For example, at status 3 with
                // botAddDelay 6, status becomes 2 once _t passes 3 s.
                if (this.cc.botNum < 1 && this.botnum < 1 && this.status != 0)
                {
                    if (this._t > this.cc.botAddDelay / 2.0f)
                    {
                        this.status--;
                        this._t = 0f;
                    }
                    this.aggression = 0;
                }
            }
            // Escalation goes one step per frame until aggression no longer exceeds multiple times
            // status, capped at 5. With multiple 3 and aggression 7, status 1 becomes 2 (7 > 3),
            // then 3 (7 > 6), and stops there (7 is not > 9). From status 0, any aggression above
            // 0 gives 1.
            if (this.aggression > this.multiple * this.status && this.status < 5)
            {
                this.status++;
            }
            // Spawning happens only on foot. Each level sets cc's delay and cap, then spawns when
            // _t exceeds the delay; at status 0 no branch matches and nothing spawns. Status can
            // still rise while driving.
            if (!this.by_auto_btn.activeSelf)
            {
                if (this.status == 1)
                {
                    this.cc.botAddDelay = 15f;
                    this.cc.botMax = 2;
                    if (this._t > this.cc.botAddDelay)
                    {
                        this._t = 0f;
                        this.cc.MakeBot();
                    }
                }
                else if (this.status == 2)
                {
                    this.cc.botAddDelay = 10f;
                    this.cc.botMax = 5;
                    if (this._t > this.cc.botAddDelay)
                    {
                        this._t = 0f;
                        this.cc.MakeBot();
                    }
                }
                else if (this.status == 3)
                {
                    this.cc.botAddDelay = 6f;
                    this.cc.botMax = 10;
                    if (this._t > this.cc.botAddDelay)
                    {
                        this._t = 0f;
                        this.cc.MakeBot();
                    }
                }
                else if (this.status == 4)
                {
                    this.cc.botAddDelay = 5f;
                    this.cc.botMax = 8;
                    if (this._t > this.cc.botAddDelay)
                    {
                        this._t = 0f;
                        this.cc.MakeBot();
                    }
                }
                else if (this.status == 5)
                {
                    this.cc.botAddDelay = 4f;
                    this.cc.botMax = 10;
                    if (this._t > this.cc.botAddDelay)
                    {
                        this._t = 0f;
                        this.cc.MakeBot();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Disables the car and sets wasInCar directly. The pause branch in Update then finds the
    /// player out of the car, and the resume branch restores it.
    /// </summary>
    public void button_pause()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Butt);
        if (this.by_auto_btn.activeSelf == true)
        {

                this.wasInCar = true;
                this.by_auto_btn.SetActive(false);

            this.car_transform.GetComponent<RCCCarControllerV2>().enabled = false;
        }
        
        UI.button = null;
      UI.butt = 0;
        this.Pause = true;
        // timeScale 0 is what Update's pause detection watches.
        Time.timeScale = 0f;
        this.pause_menu.SetActive(true);
        this.cc.HideJOY();
    }
    /// <summary>
    /// Toggles play and stop, then advances i_radio cyclically. With three clips the index goes 0,
    /// 1, 2, 0; with none it stays 0.
    /// </summary>
    public void button_radio()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        this.radioOn = !this.radioOn;
        if (this.radioOn == false)
        {
            this.radio_source.Stop();
        }
        else
        {
            this.radio_source.Play();
        }
        this.i_radio++;
        if (this.i_radio > this.radio.Length - 1)
        {
            this.i_radio = 0;
        }
    }
    public void button_cam()
    {
        // In a car, cam alternates 0 and 1. That sets CarCamera to a low (2) or high (30) height
        // and points my_camera at View[0] or View[1]; with cam at 0 or 1, Switch ends up false.
        if (this.by_auto_btn.activeSelf == true)
        {
            this.GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            this.cam++;
            if (this.cam >= 2)
            {
                this.cam = 0;
            }
            switch (this.cam)
            {
                case 0:
                    this.CarCamera.height = 2f;
                    break;
                case 1:
                    this.CarCamera.height = 30f;
                    break;
            }
            if (this.cam == 3)
            {
                this.my_camera.Switch = true;
            }
            else
            {
                this.my_camera.Switch = false;
            }
            this.my_camera.target = this.View[this.cam].transform;
            Debug.Log("VIEW" + this.cam);
        }
        else
        {
            this.GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            // On foot, cam cycles 5 and 6, and any value outside 5..6 maps to 5. For example, cam
            // 6 becomes 7, which wraps to 5. View 5 uses the smooth mode and view 6 the rigid one.
            this.cam++;
            if (this.cam >= 7 || this.cam <= 4)
            {
                this.cam = 5;
            }
            this.my_camera.target = this.View[this.cam].transform;
            if (this.cam == 5)
            {
                this.my_camera.Switch = true;
            }
            else
            {
                this.my_camera.Switch = false;
            }
            this.camera.transform.localPosition = Vector3.zero;
            this.camera.transform.localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Toggles between leaving and entering the car according to by_auto_btn. The on-foot Cam and
    /// the RCCCarCamera are swapped on and off in opposite order in the two branches.
    /// </summary>
    public void button_ugon()
    {
        if (this.by_auto_btn.activeSelf == true)
        {
            this.camera.GetComponent<Cam>().enabled = true;
            Debug.LogError("Нажали");
            this.CarCamera.enabled = false;
            this.Player.GetComponent<Move_player>().sanar.gameObject.SetActive(true);
            this.Player.GetComponent<BoxCollider>().enabled = true;
            this.Player.GetComponent<CharacterController>().enabled = true;
            this.GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            cc.ShowJOY();
            this.move_btn.SetActive(true);
            this.Player.SetActive(true);
            this.Player.GetComponent<CharacterController>().enabled = true;
            this.Player.GetComponent<Move_player>().enabled = true;
            // Leaving: the player is unparented, then parented to the car only so its local
            // position can be set. It is unparented again, which leaves it in world space 2 units
            // along the car's local x from the car's origin.
            this.Player.transform.parent = null;
            this.player_mesh.SetActive(true);
            this.my_camera.target = this.View[5].transform;
            this.my_camera.Switch = true;
            this.camera.transform.localPosition = Vector3.zero;
            this.camera.transform.localEulerAngles = Vector3.zero;
            this.Player.transform.parent = this.car_transform;
            this.Player.transform.localPosition = new Vector3(2f, -0.1f, 0f);
            this.car_transform.GetComponent<RCCCarControllerV2>().enabled = false;
            this.Player.transform.parent = null;
            // player_detected goes back onto the player, at its origin.
            this.player_detected.transform.parent = this.Player.transform;
            this.player_detected.transform.localPosition = Vector3.zero;
            this.player_detected.transform.localEulerAngles = Vector3.zero;
            this.by_auto_btn.SetActive(false);
            this.by_shoot_btn.SetActive(true);
            this.radio_source.GetComponent<AudioSource>().Stop();
            this.radioOn = false;
            this.car_salon.SetActive(false);
            // Setting cam to 6 makes the next button_cam press on foot wrap to view 5.
            this.cam = 6;
        }
        else
        {

            FindObjectOfType<aim>().gameObject.SetActive(false);



            this.Player.GetComponent<BoxCollider>().enabled = false;
            // Entering: the player's collider and CharacterController go off so the walker does
            // not collide with the car it now rides in.
            this.Player.GetComponent<CharacterController>().enabled = false; if (this.status < 1)
            {
                this.status = 1;
            }
            Debug.LogError("Нажали");
            this.GetComponent<AudioSource>().PlayOneShot(Butt);
            UI.button = null;
            UI.butt = 0;
            this.cc.ShowJOY();
            this.cc.HideJOY();
            this.move_btn.SetActive(false);
            // player_detected moves under the car, centred on the car's x and z with its own
            // height kept.
            this.player_detected.transform.parent = this.car_transform;
            this.car_transform.GetComponent<RCCCarControllerV2>().enabled = true;
            this.player_detected.transform.localPosition = new Vector3(0f, this.player_detected.transform.localPosition.y, 0f);
            this.player_detected.transform.localEulerAngles = Vector3.zero;
            this.Player.transform.parent = this.car_transform;
            this.Player.GetComponent<CharacterController>().enabled = false;
            this.Player.GetComponent<Move_player>().enabled = false;
            this.player_mesh.SetActive(false);
            this.by_auto_btn.SetActive(true);
            this.by_shoot_btn.SetActive(false);
            this.my_camera.target = this.View[3].transform;
            this.my_camera.Switch = true;
            this.camera.transform.localPosition = Vector3.zero;
            this.camera.transform.localEulerAngles = Vector3.zero;
            this.cam = 0;
            // The car camera is pointed at and snapped to the car being entered.
            this.CarCamera.playerCar = this.car_transform;
            this.CarCamera.transform.position = this.car_transform.position;
            this.CarCamera.enabled = true;
            this.camera.GetComponent<Cam>().enabled = false;
            // Starts the engine only if it is off, then forces the flag true.
            if (!this.carcontroll.engineRunning)
            {
                this.carcontroll.KillOrStartEngine();
            }
            this.carcontroll.engineRunning = true;
        }
    }
    /// <summary>
    /// Quit only marks the request and starts the fade; this method loads no scene. Damage_car
    /// reads Quit and Replay to skip its end-of-game handling.
    /// </summary>
    public void button_exit()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        this.Quit = true;
        Time.timeScale = 1f;
        // Needs an active object named "loading" with a Text component.
        GameObject.Find("loading").GetComponent<Text>().enabled = true;
        this.screenFader.fadeState = ScreenFader.FadeState.In;
    }
    public void button_replay()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        this.Replay = true;
        Time.timeScale = 1f;
        GameObject.Find("loading").GetComponent<Text>().enabled = true;
        this.screenFader.fadeState = ScreenFader.FadeState.In;
    }
    /// <summary>
    /// These two only swap which gear button is shown; no controller setting changes here.
    /// </summary>
    public void button_kprD()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
         this.kppD_btn.SetActive(false);
        this.kppR_btn.SetActive(true);
    }
    public void button_Kprf()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
         this.kppD_btn.SetActive(true);
        this.kppR_btn.SetActive(false);
    }

    public void Button_Settings()
    {
        this.setting.SetActive(!this.setting.activeSelf);
    }

    /// <summary>
    /// Steering choice lives in static fields, and Car_detected applies it to each newly detected
    /// car. It is applied here only when a car has been detected. Rule mode is steering wheel on
    /// and accelerometer off; giro mode is the reverse; arrow mode is both off.
    /// </summary>
    public void Button_RuleControl()
    {
        Control.girocontrol = false;
        Control.rulecontrol = true;
        if (this.car_transform != null)
        {
            this.carcontroll.useAccelerometerForSteer = Control.girocontrol;
            this.carcontroll.steeringWheelControl = Control.rulecontrol;
        }
    }

    public void Button_GiroControl()
    {
        Control.girocontrol = true;
        Control.rulecontrol = false;
        if (this.car_transform != null)
        {
            this.carcontroll.useAccelerometerForSteer = Control.girocontrol;
            this.carcontroll.steeringWheelControl = Control.rulecontrol;
        }
    }

    public void Button_ArrowControl()
    {
        Control.girocontrol = false;
        Control.rulecontrol = false;
        if (this.car_transform != null)
        {
            this.carcontroll.useAccelerometerForSteer = Control.girocontrol;
            this.carcontroll.steeringWheelControl = Control.rulecontrol;
        }
    }

    /// <summary>
    /// Clears Pause and timeScale; the next Update then runs the resume branch that gives the car
    /// back its controller.
    /// </summary>
    public void button_play()
    {
        this.GetComponent<AudioSource>().PlayOneShot(Butt);
        UI.button = null;
        UI.butt = 0;
        this.Pause = false;
        Time.timeScale = 1f;
        this.pause_menu.SetActive(false);
        this.end_menu.SetActive(false);
    }
    public AudioClip Butt;
    public Camera GUICam;
    /// <summary>
    /// Set in Awake; other scripts read it in Start.
    /// </summary>
    public static Control GameController;
    public string name_car;
    public int cam;
    public GameObject Explosion;
    public GameObject camera;
    public RCCCarCamera CarCamera;
    /// <summary>
    /// Slots 0 to 4 are copied from the current car's Cameras by Car_detected; 5 and 6 are the
    /// on-foot views.
    /// </summary>
    public GameObject[] View;
    public GameObject Player;
    public GameObject player_detected;
    public Transform car_transform;
    public GameObject car_body;
    public GameObject car_salon;
    public GameObject player_mesh;
    public GameObject end_menu;
    public GameObject pause_menu;
    public GameObject setting;
    public bool Pause;
    public bool Quit;
    public bool Replay;
    public ScreenFader screenFader;
    private bool move;
    private Vector2 xy_move_gui;
    public GameObject joystick;
    public Vector2 xy_move;
    public float accel;
    public float Add_accel = .1f;
    public bool brake;
    /// <summary>
    /// Its active state is the in-car flag for this and other scripts.
    /// </summary>
    public GameObject by_auto_btn;
    public GameObject by_shoot_btn;
    public GameObject move_btn;
    public GameObject kppD_btn;
    public GameObject kppR_btn;
    public GameObject ugon;
    public GameObject life_bar;
    public int botnum;
    public bool mission;

    private bool wasInCar;




    public RCCCarControllerV2 carcontroll;
    public static bool arrowcontrol;
    public static bool rulecontrol;
    public static bool girocontrol;
    public GameController cc;
    public AudioClip[] radio;
    public int i_radio;
    public AudioSource radio_source;
    private bool start;
    private float _t;
    /// <summary>
    /// Wanted level: escalation caps it at 5 and decay stops at 0.
    /// </summary>
    public int status;
    public int aggression;
    public int multiple;
    private bool radioOn;
    /// <summary>
    /// Makes the timeScale pause handling in Update run once per pause and once per resume.
    /// </summary>
    private bool pauseHandled;
    public Cam my_camera;


}
