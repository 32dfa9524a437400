/*
 * Ends the game when this lightning reaches the player, unless fireballsKill or armor is set.
 */
using UnityEngine;

public class CloudLightingAttack : MonoBehaviour
{
    void OnParticleCollision(GameObject other)
    {
        if (other.tag == "Player" && BallContact.fireballsKill == false && GameContinue.armor == false)
        {
            other.GetComponent<BallContact>().Lose();
        }
    }
}
