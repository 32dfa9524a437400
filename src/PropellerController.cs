/*
 * Routes UI pointer events to the player's instrument, which moves to push the ball. Awake
 * collects the children of both parents, activates the instrument and ball picked by
 * InstrumentManager.instrumentNum and BallonsManager.ballNum, and loads the control scheme. Other
 * scripts read Ball and instrum in their Start. Scheme 0 puts the instrument at the touch point,
 * and any other scheme moves it by the pointer's pixel delta times sensitivity. Update keeps the
 * instrument aimed at the ball, and pointer down and up turn its child objects on and off while
 * working with BallDragScript's kick flags.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PropellerController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    public BallController BallController;

    public GameObject BallsParent;
    public GameObject InstrumentsParent;


    public GameObject[] instruments;
    public GameObject[] balls;

    public GameObject instrum;
    public GameObject Ball;

    public Camera TouchCoordinatesCam;




    Vector3 LookDirection;


    float sensitivity;
    Vector3 delta;

    public float deltaX;


    private void Awake()
    {
        balls = new GameObject[BallsParent.transform.childCount];
        instruments = new GameObject[InstrumentsParent.transform.childCount];


        for (int i = 0; i < BallsParent.transform.childCount; i++)
        {
            balls[i] = BallsParent.transform.GetChild(i).gameObject;
        }
        for (int i = 0; i < InstrumentsParent.transform.childCount; i++)
        {
            instruments[i] = InstrumentsParent.transform.GetChild(i).gameObject;
        }


        instrum = instruments[InstrumentManager.instrumentNum];
        Ball = balls[BallonsManager.ballNum];

        instrum.SetActive(true);
        Ball.SetActive(true);

        // Without a saved setting, scheme 1 is used, which moves the instrument relative to the
        // drag.
        if (!PlayerPrefs.HasKey("controlSetNum"))
        {
            SettingsScript.controlSetNum = 1;
        }
        else
        {
            SettingsScript.controlSetNum = PlayerPrefs.GetInt("controlSetNum");
        }
    }

    private void Start()
    {
        BallController = Ball.GetComponent<BallController>();

        // Here k = height/1280 and YSensConst = 12/height; multiplying by height/width leaves
        // 12/width × sensitivityRatio. With a width of 1080 and a ratio of 1, a full-width swipe
        // moves the instrument 12 units.
        float k = Screen.height / 1280f;
        float YSensConst = 12f / 1280f / k;
        float YScreensRatio = (float)Screen.height / Screen.width;
        sensitivity = YSensConst * YScreensRatio * SettingsScript.sensitivityRatio;
    }

    private void Update()
    {
        if (Ball != null)
        {
            // Instrument 1 gets an extra -6 degree tilt about X after aiming at the ball.
            if (InstrumentManager.instrumentNum == 1)
            {
                LookDirection = Ball.transform.position - instrum.transform.position;
                instrum.transform.rotation = Quaternion.LookRotation(LookDirection);
                instrum.transform.rotation = Quaternion.Euler(instrum.transform.eulerAngles.x - 6, instrum.transform.eulerAngles.y, instrum.transform.eulerAngles.z);
            }
            else
            {
                LookDirection = Ball.transform.position - instrum.transform.position;
                instrum.transform.rotation = Quaternion.LookRotation(LookDirection);
            }
        }

        // triggerExit, set on release, is cleared once VelocityYLimit is at or below YLimit again.
        if(BallController.triggerExit && BallController.VelocityYLimit <= BallController.YLimit)
        {
            BallController.triggerExit = false;
        }

    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // While a kick is pending, touches do not drive the instrument.
        if(!BallDragScript.canKick)
        {
            if (instrum.GetComponent<PropellerCtrl>() != null)
                instrum.GetComponent<PropellerCtrl>().rotSpeed = -360;
            instrum.transform.GetChild(0).gameObject.SetActive(true);
            instrum.transform.GetChild(2).gameObject.SetActive(true);

            // In scheme 0, the instrument jumps to the touch point on press instead of waiting for
            // the first drag event.
            if (SettingsScript.controlSetNum == 0)
                OnDrag(eventData);
        }

        // The first touch after a kick restores the normal vertical limit, clears the kick flag
        // and hides the hint.
        if(BallDragScript.wasKicked)
        {
            BallController.VelocityYLimit = BallController.YLimit;
            BallDragScript.wasKicked = false;
            Ball.GetComponent<BallDragScript>().dontTouchText.gameObject.SetActive(false);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (SettingsScript.controlSetNum == 0)
        {
            delta = TouchCoordinatesCam.ScreenToWorldPoint(eventData.position);
            delta.z = 0;
            // The instrument is offset 2.1 units above the touch point, plus deltaX horizontally.
            instrum.transform.position = delta + new Vector3(deltaX, (7.67f - 5.57f), 0);
        }
        else
        {
            // The pixel movement since the last drag event.
            delta = eventData.delta;
            delta.z = 0;

            instrum.transform.position += delta * sensitivity;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Unlike OnPointerDown, release does not check canKick, so it always restores UpMoveSpeed
        // and switches the children off.
        BallController.UpMoveSpeed = BallController.moveSpeedtmp;

        if (Ball != null)
        {
            BallController.triggerExit = true;
        }

        if (instrum.GetComponent<PropellerCtrl>() != null)
            instrum.GetComponent<PropellerCtrl>().rotSpeed = 0;
        instrum.transform.GetChild(0).gameObject.SetActive(false);
        instrum.transform.GetChild(2).gameObject.SetActive(false);
    }
}
