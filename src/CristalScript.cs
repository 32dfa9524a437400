/*
 * A spinning crystal pickup, collected by a tap, a propeller trigger or a ball collision. GetCoin
 * credits it once, makes it a weightless trigger and sets move, after which Update flies it toward
 * the player and destroys it on arrival. Update also destroys crystals that end up 20 units below
 * the camera.
 */
using UnityEngine;

public class CristalScript : MonoBehaviour
{
    public Transform target;
    public TasksInfinityMode tasksInfinity;
    private Rigidbody rb;
    public bool move;
    private AudioSource source;
    /// <summary>
    /// Set by the first GetCoin call, so a crystal reached by several paths is credited only once.
    /// </summary>
    public bool first;

    private void Start()
    {
        tasksInfinity = Camera.main.GetComponent<TasksInfinityMode>();
        target = GameObject.FindGameObjectWithTag("Player").transform;
        rb = GetComponent<Rigidbody>();
        source = GetComponent<AudioSource>();
        source.volume = PlayerPrefs.GetFloat("soundsVolume");
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 90 * Time.deltaTime, 0);


        if(transform.position.y < Camera.main.transform.position.y - 20)
        {
            Destroy(gameObject);
        }

        if (move)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.position.x, target.position.y, 0), 10 * Time.deltaTime);

            // Exact float comparison works because MoveTowards returns the target itself once the
            // target is within one step. The target's z is forced to 0 and is not compared.
            if (transform.position.x == target.position.x && transform.position.y == target.position.y)
            {
                // plusCristalsText is shared by all crystals, so the first one to arrive hides it
                // even while others are still flying.
                tasksInfinity.plusCristalsText.gameObject.SetActive(false);
                move = false;
                Destroy(gameObject);
            }
        }

    }

    private void OnMouseDown()
    {
        GetCoin();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Propeller")
        {
            GetCoin();
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            GetCoin();
        }
    }

    public void GetCoin()
    {
        if (!first)
        {
            source.Play();
            rb.drag = 0;
            rb.mass = 0.01f;
            rb.useGravity = false;
            // As a trigger it no longer collides physically while flying. Later propeller triggers
            // still call GetCoin, but first blocks them.
            GetComponent<Collider>().isTrigger = true;
            tasksInfinity.plusCristalsText.gameObject.SetActive(true);
            move = true;
            MoneyScript.intCristals++;
            PlayerPrefs.SetInt("intCristals", MoneyScript.intCristals);
            // A nonzero CoinsInOneGame makes GameContinue show the Collect X2 button.
            BallContact.CoinsInOneGame++;
            first = true;
        }
    }
}
