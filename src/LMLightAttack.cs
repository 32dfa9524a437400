/*
 * Any particle from this object that hits the Player makes that player lose.
 */
using UnityEngine;

public class LMLightAttack : MonoBehaviour
{
    private void OnParticleCollision(GameObject other)
    {
        if(other.tag == "Player")
        {
            other.GetComponent<LMBallContact>().Lose();
        }
    }
}
