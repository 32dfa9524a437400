/*
 * Holds windForce, which LMBallController scales by direction, distance and 1.3 to push the
 * balloon.
 */
using UnityEngine;
public class PropellerForce : MonoBehaviour
{
    public float windForce;
}
