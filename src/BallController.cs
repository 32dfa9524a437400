/*
 * Moves the ball each frame: a constant upward force, velocity caps, a rescue impulse when it
 * falls too far, and side bounds that push it back. Wind triggers switch off the upward force and
 * push the ball while it stays inside. On leaving, the speed returns and Update eases the caps
 * back to their start values. SpawnInfinityTraps.FireBalls must not be empty while the ball is
 * active.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    public SpawnInfinityTraps spawnInfinityTraps;
    float distance;
    public Rigidbody rbBall;
    [SerializeField] public float UpMoveSpeed;
    [SerializeField] public float WindForce;
    [SerializeField] public float VelocityYLimit;
    [SerializeField] public float VelocityXLimit;
    [SerializeField] public float InWindVelocityYLimit;
    public float YLimit;
    public float XLimit;
    /// <summary>
    /// Multiplies the upward force. At 0, Update also zeroes velocity each frame, which freezes the
    /// ball.
    /// </summary>
    public static int CanMove;
    public bool triggerExit;
    public float moveSpeedtmp;
    public static float distanceLimit;

    void Start()
    {
        distanceLimit = 210f;
        CanMove = 1;
        // The start values are kept so wind effects can be undone.
        moveSpeedtmp = UpMoveSpeed;
        YLimit = VelocityYLimit;
        XLimit = VelocityXLimit;
        rbBall = GetComponent<Rigidbody>();
        // Detached so the ball moves in world space.
        transform.parent = null;
        spawnInfinityTraps = Camera.main.GetComponent<SpawnInfinityTraps>();
    }

    void Update()
    {
        // Assigning a Vector2 sets the z velocity to zero.
        rbBall.velocity = new Vector2(Mathf.Clamp(rbBall.velocity.x, -VelocityXLimit, VelocityXLimit), Mathf.Clamp(rbBall.velocity.y, -VelocityYLimit, VelocityYLimit));
        rbBall.AddForce(Vector3.up * CanMove * UpMoveSpeed, ForceMode.Force);

        if (CanMove == 0)
            rbBall.velocity = Vector2.zero;

        if (triggerExit)
        {
            // At 1.1 per second, a wind limit of 12 returns to a normal 8 in about 3.6 seconds.
            VelocityYLimit = Mathf.MoveTowards(VelocityYLimit, YLimit, 1.1f * Time.deltaTime);
            VelocityXLimit = Mathf.MoveTowards(VelocityXLimit, XLimit, 1.5f * Time.deltaTime);
            if (VelocityYLimit <= YLimit && VelocityXLimit <= XLimit)
                triggerExit = false;
        }
        distance = spawnInfinityTraps.FireBalls[spawnInfinityTraps.FireBalls.Count-1].transform.position.y - transform.position.y;
        // Below y -15, or 210 or more units below the last fireball, the ball is stopped and
        // thrown up with an impulse of 100.
        if(transform.position.y <= -15 || distance >= distanceLimit)
        {
            rbBall.velocity = Vector3.zero;
            rbBall.AddForce(Vector3.up * 100f, ForceMode.Impulse);
        }
        if (transform.position.x > 10)
        {
            
            rbBall.velocity = Vector3.zero;
            rbBall.AddForce(Vector3.left * 7f,ForceMode.Impulse);
        }
        else if (transform.position.x < -10)
        {
            rbBall.velocity = Vector3.zero;
            rbBall.AddForce(Vector3.right * 7f, ForceMode.Impulse);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Wind")
        {
            UpMoveSpeed = 0;
            VelocityYLimit = InWindVelocityYLimit;
            Vector2 delta = other.gameObject.transform.position - transform.position;
            // k is the distance to the wind centre, so the push grows as the ball moves farther
            // from it.
            float k = Mathf.Sqrt(Mathf.Abs(Mathf.Pow(delta.x, 2) + Mathf.Pow(delta.y, 2)));
            rbBall.AddForce(-other.gameObject.transform.forward * WindForce * other.gameObject.GetComponentInParent<WindFlowManager>().windFlowDirection * k, ForceMode.Force);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Wind")
        {
            UpMoveSpeed = moveSpeedtmp;
            triggerExit = true;
        }
    }
}
