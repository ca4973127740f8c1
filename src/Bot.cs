using UnityEngine;

public class Bot : Actor
{
	public bool isChaser = false;
	private CharacterMotor characterMotor;
	private AudioSource footsteps;
	
	public void Start()
	{
		base.Start();
		characterMotor = GetComponent<CharacterMotor>();
		footsteps = GetComponent<AudioSource>();
	}
	
	public void Update()
	{
		base.Update();
		
		Vector3 target = transform.position;
		if(Game.running) {
			Vector3 ball = Game.ball.transform.position;
			if(possession || TeamMateHasBall()) target = scoringEndzone.transform.position;
			else if(isChaser) target = ball;
			// Guards halfway between the ball and its own endzone.
			else target = (ball + defensiveEndzone.transform.position) * 0.5f;
			Block();
		}
		
		Vector3 direction = target - transform.position;
		direction.y = 0;
		// A carrier runs on over the line; the others stop well within reach of where they are going,
		// and set off again once it is out of reach.
		bool moving = characterMotor.inputMoveDirection.magnitude > 0;
		if(!possession && direction.magnitude <= (moving ? reach / 2 : reach)) direction = Vector3.zero;
		characterMotor.inputMoveDirection = direction.normalized;
		
		if(direction.magnitude == 0) footsteps.Stop();
		else if(!footsteps.isPlaying) footsteps.Play();
	}
	
	bool TeamMateHasBall()
	{
		foreach(GameObject mate in Game.GetTeamMates(this)) {
			if(mate.GetComponent<Actor>().possession) return true;
		}
		return false;
	}
}
