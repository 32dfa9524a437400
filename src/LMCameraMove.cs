/*
 * Sets up the cameras from the screen's aspect ratio, then each frame eases the main camera toward
 * the chosen balloon. Before the game starts, it can instead ease the camera toward a tutorial
 * target. The level's LevelBounds values are read once at start, and the camera position is
 * clamped to them every frame whatever the mode.
 */
using UnityEngine;
using UnityEngine.UI;
public class LMCameraMove : MonoBehaviour
{
    [SerializeField]
    public float moveSpeed;
    public static bool gameStarted;
    public Transform balloon;
    public Camera TouchCoordinatesCamera;
    private BallManager BallManager;
    public float xLimitLeft, xLimitRight, yLimitUp, yLimitDown;
    GameObject level;
    public Transform TutorEmpty;
    public bool tutorMove;
    void Start()
    {     
        // Height over width. A 1920 by 1080 portrait screen gives about 1.78, so the field of view
        // becomes about 32.
        float YScreensRatio = (float)Screen.height / Screen.width;

        TouchCoordinatesCamera.orthographicSize = YScreensRatio * 8.863253f;

        Camera.main.fieldOfView = YScreensRatio * 18f;

        BallManager = GetComponent<BallManager>();
        
        // Picks the balloon whose index BallonsManager.ballNum holds from BallManager on this same
        // object.
        balloon = BallManager.balls[BallonsManager.ballNum].transform;
        // Needs an object tagged Level that has a LevelBounds component, or the limit reads fail.
        level = GameObject.FindGameObjectWithTag("Level");
        xLimitLeft = level.GetComponent<LevelBounds>().leftLimit;
        xLimitRight = level.GetComponent<LevelBounds>().rightLimit;
        yLimitDown = level.GetComponent<LevelBounds>().downLimit;
        yLimitUp = level.GetComponent<LevelBounds>().upLimit;
    }
    void Update()
    {
        if (gameStarted)
        {
            // Lerp covers the fraction moveSpeed times deltaTime of the remaining gap each frame,
            // so the camera slows as it nears the balloon.
            transform.position = Vector3.Lerp(transform.position, new Vector3(balloon.position.x, balloon.position.y, transform.position.z), moveSpeed * Time.deltaTime);
        }
        else if (!gameStarted && tutorMove)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(TutorEmpty.position.x, TutorEmpty.position.y, transform.position.z), 1.5f * Time.deltaTime);
        }

        // The clamps run after the move, so the camera never ends a frame outside the level
        // limits.
        if (transform.position.x >= xLimitRight)
        {
            transform.position = new Vector3(xLimitRight, transform.position.y, transform.position.z);
        }

        if (transform.position.x <= xLimitLeft)
        {
            transform.position = new Vector3(xLimitLeft, transform.position.y, transform.position.z);
        }

        if(transform.position.y >= yLimitUp)
        {
            transform.position = new Vector3(transform.position.x, yLimitUp, transform.position.z);
        }

        if (transform.position.y <= yLimitDown)
        {
            transform.position = new Vector3(transform.position.x, yLimitDown, transform.position.z);
        }
    }
}
