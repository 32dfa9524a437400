/*
 * Moves the object up at speed units per second, reversing direction whenever it has travelled
 * distance from the last turning point.
 */
using UnityEngine;

public class GameNameBalloonScript : MonoBehaviour
{
	[SerializeField] public float distance;
	[SerializeField] public float speed;
	private Vector3 tmp;
    void Start(){
		tmp = this.transform.position;
	}
	void Update(){
		this.transform.position += Vector3.up * speed * Time.deltaTime;
		if(Mathf.Abs(Vector3.Distance(tmp, this.transform.position)) >= distance){
			speed *= -1f;
			tmp = this.transform.position;
		}
	}
}
