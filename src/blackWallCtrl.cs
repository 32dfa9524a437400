using UnityEngine;

public class blackWallCtrl : MonoBehaviour
{
    [SerializeField]
    public float minX;
    [SerializeField]
    public float maxX;

    // Start is called before the first frame update
    void Start()
    {        
        transform.position = new Vector3(Random.Range(minX, maxX), transform.position.y);           
    }
    
}
