/*
 * Moves a needle back and forth and gives it a random color from a small palette at start. When
 * horizontal is false it moves along its local right axis, and when true along its local up axis.
 * Each time it has travelled distance from its last turning point, the speed sign flips.
 */
using UnityEngine;

public class LMNeedle : MonoBehaviour
{
    [SerializeField]
    public bool move, horizontal;
    [SerializeField]
    public float moveSpeed, distance;

    Vector3 tempPos;

    Color32[] colors = new Color32[]
    { new Color32(255, 138,0,255), new Color32(255,62,0,255), Color.yellow, new Color32(165, 212, 79, 255), new Color32(220, 253, 0, 255)};
    void Start()
    {
        // The color is only set when a Renderer exists, so needles without one keep their own
        // look.
        if(gameObject.GetComponent<Renderer>() != null)
        {
            gameObject.GetComponent<Renderer>().material.color = colors[Random.Range(0, colors.Length)];
        }
        tempPos = transform.position;
    }

    
    void FixedUpdate()
    {
        if (move)
        {
            if (!horizontal)
            {
                transform.position += transform.right * moveSpeed * Time.fixedDeltaTime;
            }
            else
            {
                transform.position += transform.up * moveSpeed * Time.fixedDeltaTime;
            }

            if(Mathf.Abs(Vector3.Distance(transform.position, tempPos)) >= distance)
            {
                tempPos = transform.position;
                // Example: speed 2 with distance 1 reverses about every half second.
                moveSpeed *= -1;
            }
        }
    }
}
