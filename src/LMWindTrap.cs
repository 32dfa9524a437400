/*
 * Adds nothing to PropellerForce, so LMBallController's GetComponent of PropellerForce finds it
 * and reads its windForce.
 */
using UnityEngine;

public class LMWindTrap : PropellerForce
{
}
