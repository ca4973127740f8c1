/*
 * Blue bot on the player's side that attacks the home endzone and defends the away endzone.
 */
using UnityEngine;

public class TeamMate : Bot
{
	void Start()
	{
		base.Start();
		scoringEndzone = Game.endzoneHome;
		defensiveEndzone = Game.endzoneAway;
	}
}
