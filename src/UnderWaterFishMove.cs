/*
 * Spawns a fish every 3 or 4 seconds at x 23, level with this object's child at index 6 and
 * parented to it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnderWaterFishMove : MonoBehaviour {

	public GameObject fish;

	// Use this for initialization
	void Start () {
			StartCoroutine (fishSpawn ());
	}
		
	IEnumerator fishSpawn () {
		while (true) {
			Instantiate (fish, new Vector3(23f,transform.GetChild (6).position.y,0), Quaternion.identity, transform.GetChild (6));
			yield return new WaitForSeconds (Random.Range (3, 5));
		}
	}
}
