/*
 * Gives a saw a random size and spin, moves it vertically in a back-and-forth cycle, and destroys
 * NeedleGun triggers and colliding Saw objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Saw : MonoBehaviour
{
    [SerializeField] public float moveSpeed;
    [SerializeField] public float time;
    [SerializeField] public float minSize;
    [SerializeField] public float maxSize;
    float rotateSpeed;

    void Start()
    {
        // 鋸刃的大小
        float size = Random.Range(minSize, maxSize);
        transform.localScale = new Vector3(size, size, size);

        // 鋸刃轉動速度
        rotateSpeed = Random.Range(-270, 270);

        StartCoroutine(moveCoroutine());
    }

    void FixedUpdate()
    {
        // 轉動
        transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);

        // 運動
        transform.position += Vector3.up * moveSpeed * Time.fixedDeltaTime;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "NeedleGun")
        {
            Destroy(other.gameObject);
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Saw")
        {
            Destroy(collision.gameObject);
        }
    }

    IEnumerator moveCoroutine()
    {
        while (true)
        {
            // The sign flips before the first wait, so a saw with moveSpeed 2 first moves down at
            // -2 for time seconds.
            moveSpeed *= -1;
            yield return new WaitForSeconds(time);
        }
    }
}
