/*
 * Lets the player launch the ball once per saved kick bonus by dragging on it and letting go, like
 * a slingshot. Start freezes the ball and shows the tutorial and hint only when BallKickBonusCount
 * is nonzero. Pressing places the first drag marker, dragging moves the last one and respaces the
 * markers between them, and releasing turns the drag vector into an impulse. The static flags
 * canKick and wasKicked are shared with PropellerController, which clears wasKicked on the next
 * touch. After a kick, Update hides the hint once 1.5 seconds have passed and the ball's upward
 * speed is 3.85 or less.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallDragScript : MonoBehaviour
{
    public GameObject kickTutor;
    public Text dontTouchText;
    public Camera TouchCoordCam;
    private Rigidbody rb;
    private Vector3 pos1;
    private Vector3 pos2;
    private Transform dragPointParent;
    private Transform[] dragPoints;

    /// <summary>
    /// Static so PropellerController can read it too; while true, touches aim a kick instead of
    /// driving the instrument.
    /// </summary>
    public static bool canKick;
    public static bool wasKicked;
    private float timer;

    private AudioSource kickSource;
    public AudioClip kickClip;

    // Start is called before the first frame update
    void Start()
    {
        wasKicked = false;

        kickSource = GetComponent<AudioSource>();
        kickSource.volume = PlayerPrefs.GetFloat("soundsVolume");

        kickTutor = GameObject.Find("KickTutor");
        kickTutor.SetActive(false);

        // rb is assigned only inside this branch, and the mouse handlers use it only under the
        // same nonzero-count condition.
        if (BonusesScripts.BallKickBonusCount != 0)
        {
            rb = GetComponent<Rigidbody>();
            rb.isKinematic = true;

            canKick = true;

            kickTutor.transform.position = new Vector3(0, -3.55f, -5);
            kickTutor.SetActive(true);

            dontTouchText.text = ArcadeLangSystem.ArcadeTexts[MyLangSystem.langNum][3] + BonusesScripts.BallKickBonusCount;
            dontTouchText.gameObject.SetActive(true);
        }

        dragPointParent = GameObject.Find("DragPoints").transform;
        dragPoints = new Transform[dragPointParent.childCount];
        // Slots follow child order. OnMouseDown writes index 0 and OnMouseDrag writes index 6,
        // while the smoothing loop treats the last child as the fixed end, so these agree when
        // there are seven children.
        for (int i = 0; i < dragPointParent.childCount; i++)
        {
            dragPoints[i] = dragPointParent.GetChild(i);
        }
        dragPointParent.gameObject.SetActive(false);

    }

    // Update is called once per frame
    void Update()
    {
        if (wasKicked)
        {
            timer += Time.deltaTime;

            if(timer >= 1.5f)
            {
                if(GetComponent<Rigidbody>().velocity.y <= 3.85f)
                {
                    dontTouchText.gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnMouseDown()
    {
        if (BonusesScripts.BallKickBonusCount != 0 && canKick)
        {
            dragPointParent.gameObject.SetActive(true);

            // The 50-pixel upward screen offset sets the marker above the finger, and z -5 places
            // it in front of the scene.
            pos1 = TouchCoordCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50, -5));
            pos1.z = -5;
            dragPoints[0].position = pos1;
            betweenTouchsPointsPos();

            kickTutor.SetActive(false);
        }
    }
    private void OnMouseDrag()
    {
        if (BonusesScripts.BallKickBonusCount != 0 && canKick)
        {
            pos2 = TouchCoordCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50, -5));
            pos2.z = -5;
            dragPoints[6].position = pos2;
            betweenTouchsPointsPos();
        }
    }
    private void OnMouseUp()
    {
        if (BonusesScripts.BallKickBonusCount != 0 && canKick)
        {
            kickSource.clip = kickClip;
            kickSource.Play();

            // PropellerController later compares VelocityYLimit with YLimit and sets it back to
            // YLimit on the next touch.
            GetComponent<BallController>().VelocityYLimit = 20;
            GetComponent<BallController>().VelocityXLimit = 20;
            pos2 = TouchCoordCam.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 50, -5));

            // The vector points from the release point to the press point, so dragging downward
            // launches the ball upward.
            Vector2 direction = pos1 - pos2;

            // Force is the drag length capped at 6.5, and the impulse is direction times force, so
            // it grows with the square of the length. For example, dragging down 2 units gives
            // direction (0, 2), force 2 and impulse (0, 4).
            float force = Mathf.Clamp(Mathf.Sqrt(Mathf.Pow(direction.x, 2) + Mathf.Pow(direction.y, 2)), -6.5f, 6.5f);

            rb.isKinematic = false;
            rb.AddForce(direction * force, ForceMode.Impulse);

            dragPointParent.gameObject.SetActive(false);

            canKick = false;
            wasKicked = true;

            // Saved at once so the spent bonus stays spent after the game is closed.
            BonusesScripts.BallKickBonusCount--;
            PlayerPrefs.SetInt("BallKickBonusCount", BonusesScripts.BallKickBonusCount);

            dontTouchText.text = ArcadeLangSystem.ArcadeTexts[MyLangSystem.langNum][4];
        }
    }

    private void betweenTouchsPointsPos()
    {
        // Each inner marker moves to the midpoint of its neighbours. The single forward pass uses
        // the already-moved previous marker, so repeated drag events ease the chain toward a
        // straight line. The two-argument Vector3 sets the inner markers' z to 0.
        for(int i = 1; i < dragPointParent.childCount - 1; i++)
        {
            dragPoints[i].position = new Vector3((dragPoints[i - 1].position.x + dragPoints[i + 1].position.x) / 2,
                (dragPoints[i - 1].position.y + dragPoints[i + 1].position.y) / 2);
        }
    }
}
