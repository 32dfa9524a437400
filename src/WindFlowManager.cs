/*
 * Stores an inspector-set integer wind flow direction and has no behavior.
 */
using UnityEngine;
public class WindFlowManager : MonoBehaviour
{
    [SerializeField] public int windFlowDirection;
}
