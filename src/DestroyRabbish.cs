using UnityEngine;

public class DestroyRabbish : MonoBehaviour
{
    private GameObject balloon;
    private float delta;

    // Start is called before the first frame update
    void Start()
    {
        balloon = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        if (balloon != null)
        {
            delta = balloon.transform.position.y - transform.position.y;
            if (delta >= 150f)
            {
                Destroy(this.gameObject);
            }
        }        
    }
}
