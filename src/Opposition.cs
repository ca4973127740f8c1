/*
 * Red bot that attacks the away endzone and defends the home endzone.
 */
using UnityEngine;

public class Opposition : Bot
{
	void Start()
	{
		base.Start();		
		scoringEndzone = Game.endzoneAway;
		defensiveEndzone = Game.endzoneHome;
	}
}
