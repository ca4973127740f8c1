// The start: builds the scene in code, as Unity would load it, then reads commands, one a line, runs
// frames, and prints what a player would see.
using System;
using UnityEngine;

public static class Program
{
	public static Game game;
	public static GameObject player;
	public static GameObject menu;
	
	/// <summary>
	/// Goes through the name-based AddComponent and casts the result back to T, so T's simple class
	/// name is what picks the type to create.
	/// </summary>
	static T Add<T>(GameObject gameObject) where T : Component
	{
		return (T)gameObject.AddComponent(typeof(T).Name);
	}
	
	/// <summary>
	/// Every object placed here stands on x 0; y is its height and z its place along the field,
	/// between the endzones at -80 and 80.
	/// </summary>
	static GameObject At(string name, float y, float z)
	{
		GameObject gameObject = new GameObject(name);
		gameObject.transform.position = new Vector3(0, y, z);
		return gameObject;
	}
	
	// Once only: Game keeps its state in statics.
	public static void Load()
	{
		game = Add<Game>(new GameObject("Game"));
		game.ballReference = At("ball", -19, 0);
		Add<Ball>(game.ballReference);
		Add<AudioSource>(game.ballReference).clip = new AudioClip("whistle");
		game.endzoneHomeReference = At("home endzone", -19, -80);
		game.endzoneAwayReference = At("away endzone", -19, 80);
		player = game.playerReference = At("player", -18, 5);
		Add<CharacterController>(player);
		Add<CharacterMotor>(player);
		Add<Player>(player);
		game.mainCamera = Add<Camera>(At("main camera", -10, 15));
		game.menuCamera = Add<Camera>(new GameObject("menu camera"));
		Add<MotionCamera>(game.menuCamera.gameObject);
		menu = new GameObject("main menu");
		game.mainMenu = Add<UIPanel>(menu);
		Add<MainMenu>(menu);
		game.hud = Add<UIPanel>(new GameObject("hud"));
		game.redScoreLabel = Add<UILabel>(new GameObject("red score"));
		game.blueScoreLabel = Add<UILabel>(new GameObject("blue score"));
		game.timerLabel = Add<UILabel>(new GameObject("timer"));
		game.restartCountdownLabel = Add<UILabel>(new GameObject("countdown"));
		game.npcRed = new GameObject("red npc");
		game.npcBlue = new GameObject("blue npc");
		game.footstepsClip = new AudioClip("footsteps");
		// Runs one frame at once, so every script added above has had its Start (and a first
		// Update) before the first status is printed or any command is read.
		Engine.Frame();
	}
	
	public static string Read(string line)
	{
		// All words after the first are parsed before the command is looked at, so "move 1 a"
		// answers "not a number: a" and the unused numbers[0] stays 0.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[words.Length];
		for(int i = 1; i < words.Length; i++) {
			if(!float.TryParse(words[i], out numbers[i])) return "not a number: " + words[i];
		}
		int frames = 1;
		// An empty or blank line has no words and falls through to the unknown-command answer.
		switch(words.Length > 0 ? words[0] : "") {
			case "new": menu.SendMessage("OnNewGameClick"); break;
			case "exit": menu.SendMessage("OnExitClick"); break;
			// The button is pressed only for the first of the frames run below, since each frame
			// clears Engine.buttons at its end.
			case "fire": Engine.buttons.Add("Fire1"); break;
			case "restart": Engine.buttons.Add("Restart"); break;
			case "move":
				if(words.Length != 3) return "move needs X and Z";
				player.GetComponent<CharacterMotor>().inputMoveDirection = new Vector3(numbers[1], 0, numbers[2]);
				break;
			case "wait":
				if(words.Length != 2) return "wait needs seconds";
				// Seconds become whole frames of Time.deltaTime: "wait 1" runs 1 / 0.02 = 50
				// frames, "wait 0.005" rounds 0.25 down to none, and a negative wait runs none
				// either.
				frames = (int)Math.Round(numbers[1] / Time.deltaTime);
				break;
			default: return "unknown command: " + line;
		}
		// Every command other than wait runs exactly one frame before reporting.
		for(int i = 0; i < frames; i++) Engine.Frame();
		return Status();
	}
	
	public static string Status()
	{
		// The main camera's active flag decides which camera is reported.
		Camera camera = game.mainCamera.active ? game.mainCamera : game.menuCamera;
		// No one holds the ball when holder is null, and the line then ends with "nobody".
		Actor holder = Game.gameBall.holder;
		return "menu " + game.mainMenu.alpha + " hud " + game.hud.alpha + " | " + camera.name + " " + camera.transform.position
			+ " | red " + game.redScoreLabel.text + " blue " + game.blueScoreLabel.text + " timer " + game.timerLabel.text
			+ (game.restartCountdownLabel.alpha > 0 ? " countdown " + game.restartCountdownLabel.text : "")
			+ " | player " + player.transform.position + " ball " + Game.ball.transform.position + " held by " + (holder ? holder.name : "nobody");
	}
	
	static void Main()
	{
		// The loop stops once Engine.quit is set or the input runs out; a line is only read while
		// quit is still false.
		Load();
		Console.WriteLine(Status());
		string line;
		while(!Engine.quit && (line = Console.ReadLine()) != null) Console.WriteLine(Read(line));
	}
}
