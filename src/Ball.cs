using UnityEngine;

public class Ball : MonoBehaviour
{
	public Actor holder = null;
	public Actor thrower = null;
	public Vector3 velocity = Vector3.zero;
	public float throwSpeed = 20f;
	public float drag = 10f;
	
	void Update()
	{
		if(holder) {
			velocity = Vector3.zero;
			transform.position = holder.transform.position;
		} else {
			transform.position += velocity * Time.deltaTime;
			float speed = velocity.magnitude - drag * Time.deltaTime;
			velocity = speed > 0 ? velocity.normalized * speed : Vector3.zero;
		}
		
		// The player and its team-mate score at home, the opposition away.
		bool home = Reached(Game.endzoneHome);
		if(Game.running && !Game.justScored && (home || Reached(Game.endzoneAway))) {
			if(home) Game.blueScore++;
			else Game.redScore++;
			Game.justScored = true;
			SoundWhistle();
		}
	}
	
	// At or past the endzone's line, on its side of the field.
	bool Reached(GameObject endzone)
	{
		float line = endzone.transform.position.z;
		return line < 0 ? transform.position.z <= line : transform.position.z >= line;
	}
	
	public void Release()
	{
		if(holder) holder.possession = null;
		holder = null;
		velocity = Vector3.zero;
	}
	
	public void Throw()
	{
		Knock(holder.scoringEndzone.transform.position - transform.position);
	}
	
	// Sends the ball from its holder along the field, slowing until it stops.
	public void Knock(Vector3 direction)
	{
		thrower = holder;
		Release();
		direction.y = 0;
		velocity = direction.normalized * throwSpeed;
	}
	
	public void SoundWhistle()
	{
		GetComponent<AudioSource>().Play();
	}
}
