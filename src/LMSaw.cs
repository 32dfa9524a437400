/*
 * Moves a saw back and forth along world right or up and spins it around z. Without a
 * SpriteRenderer, it takes a random palette color on its Renderer. With randomRotate, it picks a
 * spin speed of -360 to 359 degrees per second. The spin runs every physics step even when move is
 * false. The move reverses after each distance covered.
 */
using UnityEngine;

public class LMSaw : MonoBehaviour
{
    [SerializeField]
    public bool move, horizontal, randomRotate;
    [SerializeField]
    public float moveSpeed, rotateSpeed, distance;

    Vector3 tempPos;

    Color32[] colors = new Color32[]
    { new Color32(65, 65,65,255), new Color32(255,0,59,255), new Color32(212, 151, 0, 255), new Color32(192, 212, 0, 255), new Color32(95, 174, 0, 255), new Color32(7, 147, 205, 255), new Color32(198, 0, 111, 255), new Color32(255, 71, 255, 255), Color.red, Color.yellow};
    void Start()
    {
        // Needs a Renderer when there is no SpriteRenderer, since the color is written to it.
        if(gameObject.GetComponent<SpriteRenderer>() == null)
        {
            gameObject.GetComponent<Renderer>().material.color = colors[Random.Range(0, colors.Length)];
        }

        if (randomRotate)
        {
            rotateSpeed = Random.Range(-360, 360);
        }
        tempPos = transform.position;
    }

    
    void FixedUpdate()
    {
        if (move)
        {
            if (horizontal)
            { 
                // Unlike LMNeedle, it moves along world axes, so the saw's own rotation does not
                // bend its path.
                transform.position += Vector3.right * moveSpeed * Time.fixedDeltaTime;
            }
            else
            {
                transform.position += Vector3.up * moveSpeed * Time.fixedDeltaTime;
            }

            if (Mathf.Abs(Vector3.Distance(transform.position, tempPos)) >= distance)
            {
                tempPos = transform.position;
                // Example: speed 3 with distance 1.5 reverses every half second.
                moveSpeed *= -1;
            }
        }


            transform.Rotate(0, 0, rotateSpeed * Time.fixedDeltaTime);
    }
}
