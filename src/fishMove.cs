/*
 * Moves left at fishMoveSpeed units per second and destroys itself once x reaches -20 or less.
 */
using UnityEngine;

public class fishMove : MonoBehaviour
{
    [SerializeField] public float fishMoveSpeed;

    private void Update()
    {
        transform.position += Vector3.left * fishMoveSpeed * Time.deltaTime;

        if(transform.position.x <= -20)
        {
            Destroy(gameObject);
        }
    }
}
