using UnityEngine;

public class LMWindTrap : MonoBehaviour
{
    [SerializeField]
    public float windForce;
}
