using UnityEngine;

public class Actor : MonoBehaviour
{
	public GameObject scoringEndzone;
	public GameObject defensiveEndzone;
	public Ball possession = null;
	public float reach = 2f;
	
	public void Start()
	{
	}
	
	public void Update()
	{
		Ball ball = Game.gameBall;
		// Whoever threw the ball, or had it knocked loose, can't take it back while it still flies.
		bool ownThrow = ball.thrower == this && ball.velocity.magnitude > 0;
		if(Game.running && !possession && !ball.holder && !ownThrow && InReach(ball.transform)) {
			ball.holder = this;
			possession = ball;
		}
	}
	
	// Knocks the ball away from an opponent that carries it within reach.
	public void Block()
	{
		Actor carrier = Game.gameBall.holder;
		if(carrier && carrier.scoringEndzone != scoringEndzone && InReach(carrier.transform))
			carrier.possession.Knock(carrier.transform.position - transform.position);
	}
	
	// Reach is measured across the field, whatever the height.
	public bool InReach(Transform other)
	{
		Vector3 offset = other.position - transform.position;
		offset.y = 0;
		return offset.magnitude <= reach;
	}
}
