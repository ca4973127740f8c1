/*
 * Human-controlled actor attacking the home endzone. The Restart button restarts the match, and
 * while Game.controllable is set, Fire1 throws a held ball or else blocks.
 */
using UnityEngine;

public class Player : Actor
{
	private CharacterMotor characterMotor;
	
	public void Start ()
	{
		base.Start();
		scoringEndzone = Game.endzoneHome;
		defensiveEndzone = Game.endzoneAway;
		
		characterMotor = GetComponent<CharacterMotor>();
	}
	
	void Update ()
	{
		base.Update();
		
		if (Input.GetButtonDown("Restart"))
			Game.Restart();
		
		if(Game.controllable) {
			characterMotor.SetControllable(true);
			
			if(Input.GetButtonDown("Fire1")) {
				if(possession) {
					possession.Throw();
					// Clearing possession stops a later press from throwing the same ball again.
					possession = null;
				} else {
					Block();
				}
			}
		} else {
			characterMotor.SetControllable(false);
		}
	}
}
