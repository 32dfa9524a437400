/*
 * Stores a wall piece's height, which WallsSpawn uses to stack pieces edge to edge.
 */
using UnityEngine;

public class WallSize : MonoBehaviour
{
 #region Class Variables
 [SerializeField]
 public float size;
 #endregion // Class Variables
}
