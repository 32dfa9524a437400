/*
 * At start, picks a random size n between minSize and maxSize, scales the object by n × 2.85714
 * and each direct child by n. Child scale multiplies with the parent's, so for n = 0.7 the parent
 * becomes 2.0.
 */
using UnityEngine;

public class FireballsSize : MonoBehaviour
{
    [SerializeField] public float minSize;
    [SerializeField] public float maxSize;

    private void Start()
    {
        float n = Random.Range(minSize, maxSize);

        transform.localScale = new Vector3(n * 2.85714f, n * 2.85714f, n * 2.85714f);

        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localScale = new Vector3(n, n, n);
        }

    }
}
