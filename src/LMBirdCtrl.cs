/*
 * Moves a bird back and forth and breaks it apart when the player touches it. FixedUpdate moves
 * the bird along its forward axis and pins z to 0. Each time it has travelled distance from its
 * last turning point, it adds 180 to the target yaw. The body then turns toward that yaw at 180
 * degrees per second, so a half turn takes about one second. On a collision with the Player tag,
 * BirdDead plays the death sound. It then detaches the first five children, gives each a
 * Rigidbody, and throws each with random impulse and torque.
 */
using UnityEngine;

public class LMBirdCtrl : MonoBehaviour
{
    [SerializeField]    
    public bool move;
    [SerializeField]
    public float moveSpeed, distance, angle;

    Vector3 tempPos;

    Animator thisAnim;

    public GameObject[] parts;

    AudioSource dieAudio;
    void Start()
    {
        dieAudio = GetComponentInChildren<AudioSource>();
        dieAudio.volume = PlayerPrefs.GetFloat("soundsVolume");
        // Takes exactly the first five children, so the bird needs at least five child objects.
        parts = new GameObject[5];
        for(int i = 0; i < parts.Length; i++)
        {
            parts[i] = transform.GetChild(i).gameObject;
        }

        thisAnim = GetComponent<Animator>();

        tempPos = transform.position;
    }

    
    void FixedUpdate()
    {
        if (move)
        {
            transform.position += transform.forward * moveSpeed * Time.fixedDeltaTime;
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(transform.eulerAngles.x, angle, transform.eulerAngles.z), 180 *Time.fixedDeltaTime);

            if (Mathf.Abs(Vector3.Distance(transform.position, tempPos)) >= distance)
            {
                tempPos = transform.position;
                // Adding 180 reverses the heading; for example, a yaw of 90 becomes 270.
                angle += 180;
            }
        }
    }
    private void OnCollisionEnter(Collision collision)
    {
        if(collision.collider.tag == "Player")
        {
            BirdDead();
        }
    }
    

    void BirdDead()
    {
        dieAudio.Play();

        for(int i = 0; i < parts.Length; i++)
        {
            thisAnim.SetBool("killed", true);
            // Detaching each part first keeps it alive when the bird object itself is destroyed.
            parts[i].transform.parent = null;
            Destroy(gameObject);
            if (parts[i].GetComponent<Rigidbody>() == null)
            {
                parts[i].AddComponent<Rigidbody>();
            }
            parts[i].GetComponent<Rigidbody>().useGravity = false;
            // Integer Random.Range excludes the maximum, so the sideways impulse is -5 to 4 and
            // the upward impulse is 3 to 9.
            parts[i].GetComponent<Rigidbody>().AddForce(Random.Range(-5, 5), Random.Range(3, 10), Random.Range(-5, 5), ForceMode.Impulse);
            parts[i].GetComponent<Rigidbody>().AddTorque(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10), ForceMode.Impulse);
            parts[i].GetComponent<Rigidbody>().useGravity = true;
        }

    }

}
