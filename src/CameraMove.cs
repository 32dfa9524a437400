/*
 * Each frame, eases the camera's y toward 3.6 units above the selected ball at a rate of
 * moveSpeedInfinity times deltaTime, and moves Instrum to the camera's y. Ballon comes from
 * PropellerController.Ball, which is set in that script's Awake, before this Start runs.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public PropellerController PropellerController;
    [SerializeField] public float moveSpeedInfinity;

    GameObject Ballon;
    public GameObject Instrum;
    // Start is called before the first frame update
    void Start()
    {
        Ballon = PropellerController.Ball;
    }

    // Update is called once per frame
    void Update()
    {

        if (Ballon != null)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, Ballon.transform.position.y + 3.6f, transform.position.z), moveSpeedInfinity * Time.deltaTime);
        }


        if(Instrum != null)
        {
            // Assigning a Vector2 here also sets Instrum's z to 0.
            Instrum.transform.position = new Vector2(Instrum.transform.position.x, transform.position.y);
        }
    }
}
