/*
 * Drives the program's scene through the same text commands a player types, then checks the
 * returned status lines, the printed sounds and the static game state. A static constructor sends
 * console output to a buffer, loads the scene once and lets it run a second from the menu, so
 * every test shares one set of objects and Game statics. Each test therefore sets up the positions
 * and scores it depends on itself, mostly by starting a new game and placing objects with Put.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run in turn on the one scene the program loads.
public class GameTests
{
	/// <summary>
	/// Gathers everything the game prints, sounds included; Heard reads it and empties it.
	/// </summary>
	static readonly StringWriter output = new StringWriter();
	static readonly float[] spawnZ;
	static readonly string launch;
	/// <summary>
	/// The bots are found among the running scripts, so they are listed in the order their scripts
	/// were added.
	/// </summary>
	static Bot[] bots => Engine.scripts.OfType<Bot>().ToArray();
	static Actor player => Program.player.GetComponent<Player>();
	static Ball ball => Game.gameBall;
	
	static GameTests()
	{
		Console.SetOut(output);
		Program.Load();
		spawnZ = bots.Select(b => b.transform.position.z).ToArray();
		// Fifty frames from the menu; the status is kept for the launch test.
		launch = Program.Read("wait 1");
	}
	
	static string Run(params string[] commands)
	{
		string status = null;
		foreach(string command in commands) status = Program.Read(command);
		return status;
	}
	
	/// <summary>
	/// Moves only across the field and keeps the height, which reach ignores anyway.
	/// </summary>
	static void Put(Component c, float x, float z) => c.transform.position = new Vector3(x, c.transform.position.y, z);
	
	static string Heard()
	{
		string heard = output.ToString();
		// Emptied, so the next Heard sees only what was printed after this call.
		output.GetStringBuilder().Clear();
		return heard;
	}
	
	/// <summary>
	/// The direction the bot last chose, normalized, or zero when it stands.
	/// </summary>
	static Vector3 Steering(Bot bot) => bot.GetComponent<CharacterMotor>().inputMoveDirection;
	
	[Fact]
	public void LaunchSpawnsTheBotsBehindTheMenu()
	{
		Assert.StartsWith("menu 1 hud 0 | menu camera", launch);
		Assert.Contains("timer 8.98", launch);
		Assert.Equal(new[] { "Opposition True", "TeamMate True", "Opposition False" }, bots.Select(b => b.GetType().Name + " " + b.isChaser));
		Assert.All(bots, b => Assert.True(b.GetComponent<CharacterController>() && b.GetComponent<CharacterMotor>() && b.GetComponent<AudioSource>().clip.name == "footsteps"));
		Assert.All(spawnZ, z => Assert.InRange(Math.Abs(z), 40, 70));
		Assert.True(spawnZ[0] < 0 && spawnZ[1] > 0 && spawnZ[2] < 0);
	}
	
	[Fact]
	public void NewGameResetsTheMatch()
	{
		Game.redScore = 2;
		// Moves the player off its start first, so the status after "new" shows that its position
		// was reset.
		Run("move 0 -1", "wait 0.6", "move 0 0");
		// Throws away earlier output, so the whistle checked below can only come from "new".
		Heard();
		Assert.Equal("menu 0 hud 1 | main camera (0.00, -10.00, 15.00) | red 0 blue 0 timer 9.98 | player (0.00, -18.00, 5.00) ball (0.00, -19.00, 0.00) held by nobody", Run("new"));
		Assert.Contains("ball plays whistle", Heard());
		Assert.True(Game.controllable);
	}
	
	[Fact]
	public void ExitQuits()
	{
		Run("exit");
		Assert.True(Engine.quit);
	}
	
	[Fact]
	public void RestartKeyStartsANewMatchFromTheMenu()
	{
		Game.running = false;
		Assert.StartsWith("menu 1", Run("wait 0.1"));
		Assert.StartsWith("menu 0 hud 1 | main camera (0.00, -10.00, 15.00) | red 0 blue 0 timer 9.98", Run("restart", "wait 0.02"));
	}
	
	[Fact]
	public void ClockGoesToOvertimeOnATieAndEndsTheMatchOnALead()
	{
		Run("new");
		Program.game.overtimeTime = 4f;
		Game.timer = 9.99f;
		// Two frames of 0.02 seconds.
		Assert.Contains("timer 3.98 |", Run("wait 0.04"));
		Game.blueScore = 1;
		Game.timer = 5f;
		Assert.EndsWith("timer 0 | player (0.00, -18.00, 5.00) ball (0.00, -19.00, 0.00) held by nobody", Run("wait 0.02"));
		Assert.StartsWith("menu 1 hud 1 | menu camera", Run("wait 0.02"));
		Assert.False(Game.controllable);
		// No goal while play is stopped.
		Put(ball, 0, -81);
		Run("wait 0.1");
		Assert.Equal(1, Game.blueScore);
	}
	
	[Fact]
	public void PlayerPicksUpCarriesAndThrowsTowardHome()
	{
		Run("new", "move 0 -1", "wait 0.5");
		Assert.Same(player, ball.holder);
		Run("wait 0.3");
		Assert.Equal(player.transform.position.z, ball.transform.position.z, 0.5f);
		float z = player.transform.position.z;
		// The player runs after its own throw, in reach, and can't take it back while it flies.
		Run("fire", "wait 0.1");
		Assert.Null(ball.holder);
		Assert.Null(player.possession);
		Assert.True(ball.transform.position.z < z - 1f);
		Run("move 0 0");
	}
	
	[Fact]
	public void BlockKnocksTheBallOnlyFromAnOpponentInReach()
	{
		Run("new");
		Bot red = bots[0];
		Put(red, 0, 0);
		Run("wait 0.02");
		Assert.Same(red, ball.holder);
		// Three units from the carrier is beyond the default reach of 2, so the fire changes
		// nothing; at 1.5 below it knocks the ball loose.
		Put(player, red.transform.position.x, red.transform.position.z + 3f);
		Run("fire");
		Assert.Same(red, ball.holder);
		Put(player, red.transform.position.x, red.transform.position.z + 1.5f);
		Run("fire");
		Assert.Null(ball.holder);
		Assert.Null(red.possession);
		// The blue team-mate blocks every frame, but never the player.
		Put(player, 0, 30);
		Put(ball, 0, 30);
		// The team-mate stands a unit from the player but shares its scoring endzone, so its Block
		// never touches the player.
		Put(bots[1], 1, 30);
		Run("wait 0.1");
		Assert.Same(player, ball.holder);
		// A red bot a unit away is an opponent in reach, so its Block knocks the ball from the
		// player.
		Put(bots[2], -1, 30);
		Run("wait 0.02");
		Assert.NotSame(player, ball.holder);
	}
	
	[Fact]
	public void GoalsScoreByEndzoneThenCountDownAndPlayOn()
	{
		Run("new");
		Heard();
		// z -80 is the home line, so this counts for blue.
		Put(ball, 5, -80);
		Run("wait 0.02");
		Assert.Equal(1, Game.blueScore);
		Assert.Contains("ball plays whistle", Heard());
		Assert.Contains("red 0 blue 0 timer 9.96 countdown 2.46 |", Run("wait 0.54"));
		Assert.False(Game.controllable);
		Assert.Contains("red 0 blue 1 timer 9.94 | player (0.00, -18.00, 5.00) ball (0.00, -19.00, 0.00)", Run("wait 2.5"));
		Assert.True(Game.controllable);
		Put(ball, 0, 80);
		Run("wait 3.1");
		Assert.Equal(1, Game.redScore);
	}
	
	[Fact]
	public void BotsSteerByWhoHoldsTheBall()
	{
		Run("new");
		Bot chaser = bots[0], guard = bots[2];
		Put(ball, 10, 0);
		Put(chaser, 0, -10);
		Put(guard, 0, -40);
		Run("wait 0.02");
		// From (0, -10) to the ball at (10, 0) the chaser steers along (10, 0, 10) normalized,
		// about 0.71 on each axis.
		Assert.True(Steering(chaser).x > 0.6f && Steering(chaser).z > 0.6f);
		// The guard aims halfway between the ball and its defensive endzone; with that at z -80
		// the midpoint is (5, -40), straight along x from (0, -40).
		Assert.True(Steering(guard).x > 0.9f);
		Put(chaser, 10, 0);
		Run("wait 0.04");
		// Both steer toward +z once the chaser carries: the chaser to its own scoring endzone, the
		// guard because a team-mate has the ball.
		Assert.Same(chaser, ball.holder);
		Assert.True(Steering(chaser).z > 0.9f && Steering(guard).z > 0.9f);
		// The carrier runs over the away line; everyone stands during the countdown, and runs again after it.
		Put(chaser, 0, 79);
		Run("wait 1");
		Assert.Equal(1, Game.redScore);
		Assert.All(bots, b => Assert.False(Steering(b).magnitude > 0 || b.GetComponent<AudioSource>().isPlaying));
		Heard();
		Run("wait 2.2");
		Assert.Contains("plays footsteps", Heard());
		// The blue team-mate runs ahead for home while the player carries.
		Put(bots[1], 0, -10);
		Put(ball, 0, 5);
		Run("wait 0.04");
		// With the player carrying, the team-mate heads for the shared scoring endzone at home,
		// toward -z.
		Assert.True(Steering(bots[1]).z < -0.9f);
	}
}
