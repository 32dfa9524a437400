/*
 * Drives the player balloon's rigidbody. Every frame it clamps the velocity, pushes the balloon up
 * while the shared static CanMove is 1, and zeroes its velocity while CanMove is 0. While the
 * balloon is inside a trigger tagged Wind, the zone's force replaces the upward push and a lower
 * vertical speed cap applies. Leaving the zone restores the push and eases the cap back to its
 * starting value.
 */
using UnityEngine;

public class LMBallController : MonoBehaviour
{
    public bool test;
    public Camera cam;
    public Rigidbody rbBall;
    [SerializeField]
    public float UpMoveSpeed, VelocityYLimit, VelocityXLimit, InWindVelocityYLimit;
    public float YLimit;
    /// <summary>
    /// Static, so every instance shares it, and LMContinueGame writes it too. It multiplies the
    /// upward force, so 0 means no push.
    /// </summary>
    public static int CanMove;
    public float moveSpeedtmp;
    public bool triggerExit;

    float forceRatio;

    void Start()
    {     
        CanMove = 0;
        moveSpeedtmp = UpMoveSpeed;
        // YLimit keeps the starting cap so it can be restored after VelocityYLimit is overwritten
        // inside wind.
        YLimit = VelocityYLimit;
        rbBall = GetComponent<Rigidbody>();
        forceRatio = 1.3f;
    }

    void Update()
    {
        // Example: with VelocityYLimit 5, a vertical speed of 8 is clamped to 5. Z velocity
        // becomes 0 through the Vector2 conversion.
        rbBall.velocity = new Vector2(Mathf.Clamp(rbBall.velocity.x, -VelocityXLimit, VelocityXLimit), Mathf.Clamp(rbBall.velocity.y, -VelocityYLimit, VelocityYLimit));
        rbBall.AddForce(Vector3.up * CanMove * UpMoveSpeed, ForceMode.Force);

        if (CanMove == 0)
        {
            rbBall.velocity = Vector2.zero;
        }

        if (triggerExit)
        {
            // Moves the cap 1.1 units per second toward YLimit, so going from 8 back down to 5
            // takes about 2.7 seconds.
            VelocityYLimit = Mathf.MoveTowards(VelocityYLimit, YLimit, 1.1f * Time.deltaTime);
            if (VelocityYLimit <= YLimit)
            {
                triggerExit = false;
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Wind" && CanMove == 1)
        {
            UpMoveSpeed = 0;

            VelocityYLimit = InWindVelocityYLimit;

            Vector2 centerPoint = other.gameObject.transform.position - transform.position;
            // Planar distance to the zone's center. An offset of (3, 4) gives 5, so the push grows
            // linearly with distance from that center.
            float distance = Mathf.Sqrt(Mathf.Abs(Mathf.Pow(centerPoint.x, 2) + Mathf.Pow(centerPoint.y, 2)));

            // Force is windForce times the parent WindFlowManager's windFlowDirection times
            // distance times 1.3, applied against the zone's forward axis.
            rbBall.AddForce(-other.gameObject.transform.forward * other.gameObject.GetComponent<PropellerForce>().windForce * other.gameObject.GetComponentInParent<WindFlowManager>().windFlowDirection * distance * forceRatio, ForceMode.Force);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Wind")
        {
            UpMoveSpeed = moveSpeedtmp;
            triggerExit = true;
        }
    }
}
