/*
 * Runs one match. Start copies scene references into static fields and spawns the bots, and Update
 * runs a per-frame state machine over the static flags running, controllable and justScored. Other
 * scripts reach the match only through these statics: Restart zeroes the scores and starts play,
 * ResetPositions puts the bots, ball and player back in place, and GetTeamMates lists an actor's
 * allies. Start must run before any static method that touches ball, gameBall, player or npcs.
 */
using UnityEngine;

using System.Collections;

public class Game : MonoBehaviour
{	
	public UILabel redScoreLabel;
	public UILabel blueScoreLabel;
	public GameObject npcRed;
	public GameObject npcBlue;
	public GameObject ballReference;
	public GameObject endzoneHomeReference;
	public GameObject endzoneAwayReference;
		
	public static int redScore = 0;
	public static int blueScore = 0;
	public static GameObject ball = null;
	public static GameObject endzoneHome = null;
	public static GameObject endzoneAway = null;
	public static Ball gameBall = null;
	
	private static float actualGameTime;
	public float overtimeTime = 10f;
	public float gameTime = 10f;
	public UILabel timerLabel;
	
	public Camera mainCamera;
	public Camera menuCamera;
	public static float timer = 0f;
	public static bool running = true;
	public static bool controllable = false;
	public UIPanel mainMenu;
	
	private static ArrayList npcs = new ArrayList();
	
	public GameObject playerReference;
	public static GameObject player = null;
		
	public UILabel restartCountdownLabel;
	private static float restartCountdown = 3f;
	
	public static bool justScored = false;
	private static bool justStarted = true;
	
	public UIPanel hud;
	
	public AudioClip footstepsClip;
	
	void Start()
	{
		//Reset game time
		actualGameTime = gameTime;
		
		//Make sure restart countdown is invisible
		restartCountdownLabel.alpha = 0f;
		
		endzoneHome = endzoneHomeReference;
		endzoneAway = endzoneAwayReference;
		
		player = playerReference;	

		ball = ballReference;
		
		gameBall = (Ball)ball.GetComponent("Ball");
		
		// i = 0 and 2 spawn red Opposition bots and i = 1 spawns a blue TeamMate, so red gets one
		// chaser and one non-chaser and blue gets a chaser.
		for(int i = 0; i < 3; i++) { 
					
			GameObject npc;
			
			if(i%2 == 0) npc = npcRed;
			else npc = npcBlue;
																
			GameObject clone = (GameObject)Instantiate(npc, new Vector3(Random.Range(-20f, 20f), -19.5f, Random.Range(-40f, -70f)), Quaternion.identity);
			clone.transform.localScale *= 1.5f;
						
			CharacterController characterController = (CharacterController)clone.AddComponent("CharacterController");
			characterController.center = new Vector3(0, 0.8f, 0);
			clone.AddComponent("CharacterMotor");
			
			if(i%2 == 0) {
				Opposition opposition = (Opposition)clone.AddComponent("Opposition");
				if(i == 0) opposition.isChaser = true;
			}
			else {
				TeamMate teamMate = (TeamMate)clone.AddComponent("TeamMate");
				if(i == 1) teamMate.isChaser = true;		
				// Blue spawns with z negated, so the range -70..-40 becomes 40..70, which puts
				// blue on the far side from red.
				clone.transform.position = new Vector3(clone.transform.position.x, clone.transform.position.y, -clone.transform.position.z);
			}
			
			AudioSource audioSource = (AudioSource)clone.AddComponent("AudioSource");
			audioSource.clip = footstepsClip;
			
			// Each new bot ignores collisions with the player and with every bot spawned before
			// it, so no pair of bots collides.
			Physics.IgnoreCollision(clone.collider, player.collider);
			foreach(GameObject other in npcs) {
				Physics.IgnoreCollision(clone.collider, other.collider);
			}
									
			npcs.Add(clone);
		}
	}
	
	void Update()
	{	
		// The HUD stays hidden only while the menu is fully shown before the first Restart.
		if(mainMenu.alpha == 1f && justStarted) hud.alpha = 0f;
		else hud.alpha = 1f;
		
		if(justScored) {
			running = false;
			
			restartCountdown -= Time.deltaTime;
			
			if(mainMenu.alpha != 1f) {
				restartCountdownLabel.alpha = 1f;	
				// Rounds to hundredths, so a countdown of 2.3456 shows as 2.35.
				restartCountdownLabel.text = (Mathf.Round(restartCountdown*100f)/100f).ToString();
			}
			
			controllable = false;
			
			// When the countdown drops below zero, positions reset, play resumes and the countdown
			// is rearmed to 3. Control comes back only if the menu is hidden.
			if(restartCountdown < 0) {
				if(mainMenu.alpha != 1f) controllable = true;
				ResetPositions();
				justScored = false;
				running = true;
				restartCountdown = 3f;
				restartCountdownLabel.alpha = 0f;		
			}
			
		}
		else {
			if(running) {
				if(controllable) {
					mainMenu.alpha = 0f;
					mainCamera.active = true;
					menuCamera.active = false;
				} else {
					mainCamera.active = false;
					menuCamera.active = true;
				}
				
				timer += Time.deltaTime;
				if(redScoreLabel)
					redScoreLabel.text = redScore.ToString();
					
				if(blueScoreLabel)
					blueScoreLabel.text = blueScore.ToString();
					
				if(timerLabel) {
					// Remaining time is actualGameTime minus timer. With a limit of 10 and a timer
					// of 10.006, this gives -0.01, so time is up.
					float displayTimer = (Mathf.Round((actualGameTime - timer)*100f)/100f);
					if(displayTimer < 0) {
						if(blueScore == redScore) {
							//keep playing overtime
							actualGameTime = overtimeTime;
							timer = 0f;
						}
						else {
							//end game
							actualGameTime = gameTime;
							displayTimer = 0f;
							// Clearing running sends later frames into the else branch, which
							// shows the main menu.
							running = false;
							controllable = false;
							
							ResetPositions();
						}
					}
					timerLabel.text = displayTimer.ToString();
				}
			} else {
				restartCountdownLabel.alpha = 0f;
				mainMenu.alpha = 1f;
				mainCamera.active = false;
				menuCamera.active = true;
			}
		}
	}
	
	/// <summary>
	/// Releases the ball, puts it back in the centre and clears each bot's possession. The player's
	/// possession is not touched here.
	/// </summary>
	public static void ResetBall() {
		gameBall.Release();
		ball.transform.position = new Vector3(0, -19, 0);
		foreach(GameObject npc in npcs) {
			Actor actor = npc.GetComponent<Actor>();
			actor.possession = null;
		}
	}
	
	public static void ResetPositions() {
		foreach(GameObject npc in npcs) {
			// TeamMate bots go to z = 50 and red bots to z = -50, with random x.
			npc.transform.position = new Vector3(Random.Range(-20f, 20f), -19.5f, npc.GetComponent<TeamMate>() ? 50f : -50f);
		}
			
		ResetBall();
		
		player.transform.position = new Vector3(0, -18, 5);
		Quaternion q = player.transform.rotation;
		q.x = 0;
		q.y = 1;
		q.z = 0;
		q.w = 0;
		// (0, 1, 0, 0) is a half turn about the y axis, so the player faces the other way from the
		// identity rotation.
		player.transform.rotation = q;
	}
	
	public static void Restart() {		
		// Once cleared, justStarted keeps the HUD visible even while the menu shows.
		justStarted = false;
		
		redScore = 0;
		blueScore = 0;
		timer = 0;
		running = true;
		controllable = true;
		restartCountdown = 3f;
		ResetPositions();
		gameBall.SoundWhistle();
	}
	
	/// <summary>
	/// Matches allies by runtime type name. An Opposition gets the other Opposition bots, and a
	/// TeamMate gets the other TeamMate bots plus the player. Any other actor type, including
	/// Player, gets an empty list.
	/// </summary>
	public static ArrayList GetTeamMates(Actor actor) {
		ArrayList teammates = new ArrayList();		
		foreach(GameObject npc in npcs) {
			if(actor.GetType().Name == "Opposition") {
				Opposition opponent = npc.GetComponent<Opposition>();
				if(opponent != null && opponent != actor) teammates.Add(npc);
			} else if(actor.GetType().Name == "TeamMate") {
				TeamMate tm = npc.GetComponent<TeamMate>();
				if(tm != null && tm != actor) teammates.Add(npc);
			}	
		}	
		if(actor.GetType().Name == "TeamMate") teammates.Add(player);
		return teammates;
	}
}
