/*
 * Flies a bird forward at a random speed and removes it after 6.7 seconds or when it leaves a band
 * around the camera. A saw, fireball or propeller hit plays a sound and breaks the bird into
 * physics debris, and propeller hits also raise the kill counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BirdCtrl : MonoBehaviour
{
    public GameObject[] parts;

    private AudioSource dieAudio;
    private float speed;
    private Rigidbody rbBird;
    private bool dead = false;
    private Animator thisAnim;

    // Start is called before the first frame update
    void Start()
    {
        dieAudio = GetComponentInChildren<AudioSource>();
        dieAudio.volume = PlayerPrefs.GetFloat("soundsVolume");

        // Replaces the array with the first five children, so the bird needs at least five child
        // objects or GetChild throws.
        parts = new GameObject[5];
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = transform.GetChild(i).gameObject;
        }
        thisAnim = GetComponent<Animator>();
        rbBird = GetComponent<Rigidbody>();
        // The float Range includes both ends, and the speed is picked once per bird.
        speed = Random.Range(1.7f, 14.3f);

        StartCoroutine(DestroyBird());
    }

    void FixedUpdate()
    {        
        if (dead == false)
        {
            // Velocity is overwritten every physics step, so nothing can push the bird off course
            // while it is alive.
            rbBird.velocity = transform.forward * speed;
        }
    }

    void Update()
    {
        // Limits are 20 units above or below the camera and x outside -9 to 9.
        if (transform.position.y <= Camera.main.transform.position.y - 20 ||
            transform.position.y >= Camera.main.transform.position.y + 20 ||
            transform.position.x <= -9 ||
            transform.position.x >= 9)
        {
            Destroy(this.gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Saw")
        {
            BirdDead();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "FireBall")
        {
            BirdDead();
        }
        // The dead check stops a second propeller contact from counting the same bird twice.
        if (other.gameObject.tag == "Propeller" && !dead)
        {
            BirdDead();
            TasksInfinityMode.KilledBirdCountTotal++;
            // Only the total is saved to PlayerPrefs; the per-game count lives in memory.
            PlayerPrefs.SetInt("KilledBirdCountTotal", TasksInfinityMode.KilledBirdCountTotal);
            TasksInfinityMode.KilledBirdMaxCountInOneGame++;
        }
    }    
    IEnumerator DestroyBird()
    {
        yield return new WaitForSeconds(6.7f);
        Destroy(this.gameObject);
    }

    void BirdDead()
    {
        dieAudio.Play();

        for (int i = 0; i < parts.Length; i++)
        {
            dead = true;
            thisAnim.SetBool("killed", true);
            // Unparenting keeps the parts alive when the bird is destroyed at the end of the
            // frame.
            parts[i].transform.parent = null;
            Destroy(this.gameObject);
            if (parts[i].GetComponent<Rigidbody>() == null)
            {
                parts[i].AddComponent<Rigidbody>();
            }
            parts[i].GetComponent<Rigidbody>().useGravity = false;
            // Integer Range excludes the maximum, so the impulse is x -5 to 4, y 3 to 9 and z -5
            // to 4.
            parts[i].GetComponent<Rigidbody>().AddForce(Random.Range(-5, 5), Random.Range(3, 10), Random.Range(-5, 5), ForceMode.Impulse);
            parts[i].GetComponent<Rigidbody>().AddTorque(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10), ForceMode.Impulse);
            parts[i].GetComponent<Rigidbody>().useGravity = true;
            Destroy(parts[i], 3.5f);
        }
    }
}
