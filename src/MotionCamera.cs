/*
 * Each frame sets the position to a random point near the world origin, scaled per axis by shift
 * and by frame time.
 */
using UnityEngine;


public class MotionCamera : MonoBehaviour
{	
	public Vector3 shift = new Vector3(1, 1, 1);
	
	void Start ()
	{		
	}
	
	void Update ()
	{
		Vector3 newPosition = transform.position;
		newPosition.x = Time.deltaTime * Random.Range(-shift.x, shift.x);
		newPosition.y = Time.deltaTime * Random.Range(-shift.y, shift.y);
		newPosition.z = Time.deltaTime * Random.Range(-shift.z, shift.z);
		
		transform.position = newPosition;
	}
}
