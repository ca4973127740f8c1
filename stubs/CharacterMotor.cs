// Stand-in for the standard assets' CharacterMotor: while controllable, it moves its CharacterController
// along inputMoveDirection at its speed each frame. No gravity, jumping or collisions.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public Vector3 inputMoveDirection = Vector3.zero;
	public float speed = 10f;
	private bool canControl = true;
	
	public void SetControllable(bool controllable)
	{
		canControl = controllable;
	}
	
	void Update()
	{
		if(canControl) GetComponent<CharacterController>().Move(inputMoveDirection * speed * Time.deltaTime);
	}
}
